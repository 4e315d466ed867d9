using System;
using Newtonsoft.Json;

namespace SCADA.RTDB.Model.Variable
{
    /// <summary>
    /// The type of a variable's value.
    /// </summary>
    public enum VariableTypeFlag
    {
        Analog = 0,
        Digital = 1,
        Text = 2,
        Struct = 3
    }

    /// <summary>
    /// The value type of a structure member.
    /// </summary>
    public enum VarType
    {
        Analog,
        Digital,
        Text
    }

    /// <summary>
    /// A variable of the real-time database.
    /// </summary>
    public abstract class VariableBase : INamedObject
    {
        protected VariableBase()
        {
        }

        protected VariableBase(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// A free text the user keeps with the variable.
        /// </summary>
        public string ExtendedDomain { get; set; } = string.Empty;

        /// <summary>
        /// The value is kept over a restart of the runtime.
        /// </summary>
        public bool IsInitValueSaved { get; set; }

        /// <summary>
        /// The value is written to the persistent store of the runtime.
        /// </summary>
        public bool IsVariablePersistent { get; set; }

        /// <summary>
        /// The variable's number, no other variable of its applet has (given when it joins a group).
        /// </summary>
        public int UniqueIdentifier { get; set; }

        /// <summary>
        /// The group holding the variable; not written, set again when the variable joins a group.
        /// </summary>
        [JsonIgnore]
        public VariableGroup ParentGroup { get; set; }

        /// <summary>
        /// The group's path and the name, joined by a dot.
        /// </summary>
        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        /// <summary>
        /// The name of the variable's type ("AnalogVariable"...).
        /// </summary>
        [JsonIgnore]
        public virtual string TypeName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// The value type, as a <see cref="VariableTypeFlag"/> number.
        /// </summary>
        public abstract int GetVariableType();

        public virtual object GetInitValue()
        {
            return null;
        }

        public virtual double GetMinValue()
        {
            return 0;
        }

        public virtual double GetMaxValue()
        {
            return 0;
        }

        public virtual int GetDecimalPlaces()
        {
            return 0;
        }

        /// <summary>
        /// A new variable of the same type with the same settings and another name, not in any group.
        /// </summary>
        public virtual VariableBase CreateNewObject(string name)
        {
            var copy = (VariableBase)MemberwiseClone();
            copy.Name = name;
            copy.ParentGroup = null;
            return copy;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A number.
    /// </summary>
    public class AnalogVariable : VariableBase
    {
        public AnalogVariable()
        {
        }

        public AnalogVariable(string name) : base(name)
        {
        }

        public double InitValue { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; } = 100;

        public double DeadBand { get; set; }

        public int DecimalPlaces { get; set; } = 2;

        public string EngineeringUnit { get; set; } = string.Empty;

        public override int GetVariableType()
        {
            return (int)VariableTypeFlag.Analog;
        }

        public override object GetInitValue()
        {
            return InitValue;
        }

        public override double GetMinValue()
        {
            return MinValue;
        }

        public override double GetMaxValue()
        {
            return MaxValue;
        }

        public override int GetDecimalPlaces()
        {
            return DecimalPlaces;
        }
    }

    /// <summary>
    /// An on/off value.
    /// </summary>
    public class DigitalVariable : VariableBase
    {
        public DigitalVariable()
        {
        }

        public DigitalVariable(string name) : base(name)
        {
        }

        public bool InitValue { get; set; }

        public override int GetVariableType()
        {
            return (int)VariableTypeFlag.Digital;
        }

        public override object GetInitValue()
        {
            return InitValue;
        }

        public override double GetMaxValue()
        {
            return 1;
        }
    }

    /// <summary>
    /// A text.
    /// </summary>
    public class TextVariable : VariableBase
    {
        public TextVariable()
        {
        }

        public TextVariable(string name) : base(name)
        {
        }

        public string InitValue { get; set; } = string.Empty;

        public override int GetVariableType()
        {
            return (int)VariableTypeFlag.Text;
        }

        public override object GetInitValue()
        {
            return InitValue;
        }
    }
}
