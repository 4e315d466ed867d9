using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Variable;

namespace SCADA.RTDB.Model.StructVariable
{
    /// <summary>
    /// A member of a structure type.
    /// </summary>
    public class StructVariableElement : INamedObject
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public VarType VariableType { get; set; } = VarType.Analog;

        /// <summary>
        /// The start value, as text (invariant culture for numbers).
        /// </summary>
        public string InitValue { get; set; } = string.Empty;

        public double MinValue { get; set; }

        public double MaxValue { get; set; } = 100;

        public double DeadBand { get; set; }

        public int DecimalPlaces { get; set; } = 2;

        public string EngineeringUnit { get; set; } = string.Empty;

        public bool IsInitValueSaved { get; set; }

        public bool IsVariablePersistent { get; set; }

        /// <summary>
        /// A new variable of the member's type and settings.
        /// </summary>
        public VariableBase CreateVariable()
        {
            VariableBase variable;
            switch (VariableType)
            {
                case VarType.Digital:
                    bool flag;
                    variable = new DigitalVariable(Name) { InitValue = bool.TryParse(InitValue, out flag) && flag };
                    break;
                case VarType.Text:
                    variable = new TextVariable(Name) { InitValue = InitValue ?? string.Empty };
                    break;
                default:
                    double number;
                    variable = new AnalogVariable(Name)
                    {
                        InitValue = double.TryParse(InitValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : 0d,
                        MinValue = MinValue,
                        MaxValue = MaxValue,
                        DeadBand = DeadBand,
                        DecimalPlaces = DecimalPlaces,
                        EngineeringUnit = EngineeringUnit
                    };
                    break;
            }
            variable.Description = Description;
            variable.IsInitValueSaved = IsInitValueSaved;
            variable.IsVariablePersistent = IsVariablePersistent;
            return variable;
        }
    }

    /// <summary>
    /// A structure type: a named list of members.
    /// </summary>
    public class StructVariableType : INamedObject
    {
        /// <summary>
        /// A copy of this type and all it holds, with an Id of its own.
        /// </summary>
        public StructVariableType Clone()
        {
            var copy = JsonConvert.DeserializeObject<StructVariableType>(JsonConvert.SerializeObject(this));
            copy.Id = Guid.NewGuid().ToString();
            return copy;
        }

        public string Id { get; set; } = Guid.NewGuid().ToString();

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public List<StructVariableElement> Elements { get; set; } = new List<StructVariableElement>();
    }

    /// <summary>
    /// The structure types of a project.
    /// </summary>
    public class StructVariableTypeCollection
    {
        public List<StructVariableType> StructVariableTypes { get; set; } = new List<StructVariableType>();
    }

    public class StructVariableTypeApplet : ServerApplet
    {
        public StructVariableTypeCollection StructVariableTypes { get; set; } = new StructVariableTypeCollection();

        protected internal override object Model
        {
            get { return StructVariableTypes; }
        }
    }

    /// <summary>
    /// A variable of a structure type: a group whose variables are the type's members.
    /// </summary>
    public class StructVariable : VariableGroup
    {
        public StructVariable()
        {
            GroupType = VarGroupType.StructVariable;
        }

        /// <summary>
        /// The Id of the structure type.
        /// </summary>
        public string StrucId { get; set; }

        /// <summary>
        /// The structure variable's own identifier (panel instances keep it).
        /// </summary>
        public Guid UniqueIdentifier { get; set; } = Guid.NewGuid();

        /// <summary>
        /// The structure type (from the project's StructVariableType applet); null when it is gone.
        /// </summary>
        [JsonIgnore]
        public StructVariableType StructType
        {
            get
            {
                var project = VariableAppletContext?.VariableApplet.ProjectContext ?? ProjectManager.CreateInstance().CurrentProject?.ProjectContext;
                var applet = project?.GetServerApplet("StructVariableType") as StructVariableTypeApplet;
                return applet?.StructVariableTypes.StructVariableTypes.FirstOrDefault(t => t.Id == StrucId);
            }
        }

        /// <summary>
        /// Makes the member variables match the type again. renames maps a member's name to its former name, so
        /// that a renamed member keeps its variable (renamed); other variables are made anew from the type.
        /// </summary>
        public void ReCreateElementVariable(Dictionary<string, string> renames)
        {
            var type = StructType;
            if (type == null)
            {
                return;
            }
            var old = ChildVariables.ToList();
            ChildVariables.Clear();
            foreach (var element in type.Elements)
            {
                string oldName;
                if (renames == null || !renames.TryGetValue(element.Name, out oldName))
                {
                    oldName = element.Name;
                }
                var kept = old.FirstOrDefault(v => string.Equals(v.Name, oldName, StringComparison.OrdinalIgnoreCase)
                    && v.GetVariableType() == element.CreateVariable().GetVariableType());
                if (kept != null)
                {
                    kept.Name = element.Name;
                    ChildVariables.Add(kept);
                }
                else
                {
                    ChildVariables.Add(element.CreateVariable());
                }
            }
        }
    }
}
