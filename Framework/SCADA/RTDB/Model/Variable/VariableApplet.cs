using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Variable
{
    /// <summary>
    /// The variables of a project, under the root group "Var", and the values given to bad-quality variables.
    /// </summary>
    public class VariableApplet : ServerApplet, DIAView.Common.Interface.IVariableCommand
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

        internal static IEnumerable<VariableBase> AllVariables(VariableGroup group)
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

        public object GetVariable(string absolutePath)
        {
            VariableBase variable;
            return absolutePath != null && VariableMaps.TryGetValue(absolutePath, out variable) ? variable : null;
        }

        /// <summary>
        /// Writes the applet (the bad-value settings with it).
        /// </summary>
        public void SaveParam()
        {
            OnSave();
        }

        /// <summary>
        /// The variable each number was last given to, and the highest number given.
        /// </summary>
        private readonly Dictionary<int, VariableBase> _identifiers = new Dictionary<int, VariableBase>();

        private int _lastIdentifier;

        /// <summary>
        /// Gives each variable that joins the applet a number no other variable of it has: a variable without
        /// one, or with the number of another variable still in the applet (a copy), gets the next free number.
        /// </summary>
        internal void AssignUniqueIdentifiers(IEnumerable<VariableBase> variables)
        {
            foreach (var variable in variables)
            {
                VariableBase other;
                int id = variable.UniqueIdentifier;
                if (id <= 0 || (_identifiers.TryGetValue(id, out other) && other != variable && Holds(other)))
                {
                    id = variable.UniqueIdentifier = _lastIdentifier + 1;
                }
                _identifiers[id] = variable;
                _lastIdentifier = Math.Max(_lastIdentifier, id);
            }
        }

        /// <summary>
        /// Whether the variable is still in the applet's tree.
        /// </summary>
        private bool Holds(VariableBase variable)
        {
            var group = variable.ParentGroup;
            if (group == null || !group.ChildVariables.Contains(variable))
            {
                return false;
            }
            while (group.ParentGroup != null && group.ParentGroup.ChildGroups.Contains(group))
            {
                group = group.ParentGroup;
            }
            return group == RootGroup;
        }

        protected internal override void OnLoaded()
        {
            RootGroup.VariableAppletContext = Context;
            // Variables read from an older file have no numbers yet.
            var variables = AllVariables(RootGroup).ToList();
            _lastIdentifier = variables.Select(v => v.UniqueIdentifier).DefaultIfEmpty().Max();
            AssignUniqueIdentifiers(variables);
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
