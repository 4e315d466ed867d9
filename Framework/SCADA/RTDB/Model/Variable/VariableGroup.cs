using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SCADA.RTDB.Model.Variable
{
    /// <summary>
    /// A group of variables: child groups and variables, each name unique in the group.
    /// </summary>
    public class VariableGroup : INamedObject
    {
        /// <summary>
        /// A copy of this group and all it holds, belonging to no parent.
        /// </summary>
        public VariableGroup Clone()
        {
            return JsonConvert.DeserializeObject<VariableGroup>(JsonConvert.SerializeObject(this, SCADA.RTDB.Framework.ServerApplet.Settings), SCADA.RTDB.Framework.ServerApplet.Settings);
        }

        public VariableGroup()
        {
            ChildGroups = new VariableGroupCollection(this);
            ChildVariables = new VariableCollection(this);
        }

        public VariableGroup(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public VarGroupType GroupType { get; set; }

        /// <summary>
        /// The group holding this one; not written, set again when the group joins a parent.
        /// </summary>
        [JsonIgnore]
        public VariableGroup ParentGroup { get; set; }

        public VariableGroupCollection ChildGroups { get; }

        public VariableCollection ChildVariables { get; }

        /// <summary>
        /// The names from the root group down to this one, joined by dots (e.g. "Var.G1.G2").
        /// </summary>
        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        /// <summary>
        /// The applet the group belongs to, through its root group.
        /// </summary>
        [JsonIgnore]
        public VariableAppletContext VariableAppletContext
        {
            get { return ParentGroup != null ? ParentGroup.VariableAppletContext : _context; }
            internal set { _context = value; }
        }

        private VariableAppletContext _context;

        /// <summary>
        /// The child group, else the variable, of that name; null when neither.
        /// </summary>
        public object this[string name]
        {
            get { return (object)ChildGroups[name] ?? ChildVariables[name]; }
        }

        /// <summary>
        /// Raised when a variable or a group is added to this group.
        /// </summary>
        public event EventHandler<ModelItemEventArgs> ItemAdded;

        /// <summary>
        /// Raised when a variable or a group is removed from this group.
        /// </summary>
        public event EventHandler<ModelItemEventArgs> ItemRemoved;

        internal void OnItemAdded(object item)
        {
            ItemAdded?.Invoke(this, new ModelItemEventArgs(item));
        }

        internal void OnItemRemoved(object item)
        {
            ItemRemoved?.Invoke(this, new ModelItemEventArgs(item));
        }

        /// <summary>
        /// A name for a new child group: baseName followed by the first number that no child uses.
        /// </summary>
        public string GenerateChildGroupDefaultUniqueName(string baseName = "NewGroup")
        {
            return UniqueName.Generate(baseName, n => this[n] != null);
        }

        /// <summary>
        /// A name for a new variable: baseName followed by the first number that no child uses.
        /// </summary>
        public string GenerateChildVariableDefaultUniqueName(string baseName = "NewVariable")
        {
            return UniqueName.Generate(baseName, n => this[n] != null);
        }

        /// <summary>
        /// The variable at that path below this group ("G1.V1"); null when there is none.
        /// </summary>
        public VariableBase FindVariable(string relativePath)
        {
            var names = relativePath.Split('.');
            VariableGroup group = this;
            for (int i = 0; i < names.Length - 1 && group != null; i++)
            {
                group = group.ChildGroups[names[i]];
            }
            return group == null ? null : group.ChildVariables[names[names.Length - 1]];
        }

        /// <summary>
        /// The group of that absolute path ("Var.G1.G2", this group's path first); null when there is none.
        /// </summary>
        public VariableGroup FindGroup(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
            {
                return null;
            }
            if (string.Equals(fullPath, AbsolutePath, StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }
            if (!fullPath.StartsWith(AbsolutePath + ".", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            VariableGroup group = this;
            foreach (var name in fullPath.Substring(AbsolutePath.Length + 1).Split('.'))
            {
                group = group.ChildGroups[name];
                if (group == null)
                {
                    return null;
                }
            }
            return group;
        }

        /// <summary>
        /// The structure variables of that type in this group (and, with recursive, below it).
        /// </summary>
        public List<StructVariable.StructVariable> FindStrucVars(string structTypeId, bool recursive = true)
        {
            var result = new List<StructVariable.StructVariable>();
            foreach (var group in ChildGroups)
            {
                var structVariable = group as StructVariable.StructVariable;
                if (structVariable != null && structVariable.StrucId == structTypeId)
                {
                    result.Add(structVariable);
                }
                else if (recursive && structVariable == null)
                {
                    result.AddRange(group.FindStrucVars(structTypeId, true));
                }
            }
            return result;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The child groups of a variable group.
    /// </summary>
    public class VariableGroupCollection : NamedCollection<VariableGroup>
    {
        private readonly VariableGroup _owner;

        public VariableGroupCollection(VariableGroup owner)
        {
            _owner = owner;
        }

        protected override void OnJoin(VariableGroup item)
        {
            item.ParentGroup = _owner;
            item.VariableAppletContext?.VariableApplet.AssignUniqueIdentifiers(VariableApplet.AllVariables(item));
            _owner.OnItemAdded(item);
        }

        protected override void OnLeave(VariableGroup item)
        {
            _owner.OnItemRemoved(item);
        }
    }

    /// <summary>
    /// The variables of a variable group.
    /// </summary>
    public class VariableCollection : NamedCollection<VariableBase>
    {
        private readonly VariableGroup _owner;

        public VariableCollection(VariableGroup owner)
        {
            _owner = owner;
        }

        protected override void OnJoin(VariableBase item)
        {
            item.ParentGroup = _owner;
            _owner.VariableAppletContext?.VariableApplet.AssignUniqueIdentifiers(new[] { item });
            _owner.OnItemAdded(item);
        }

        protected override void OnLeave(VariableBase item)
        {
            _owner.OnItemRemoved(item);
        }
    }

    /// <summary>
    /// The kind of a variable group.
    /// </summary>
    public enum VarGroupType
    {
        General,
        StructVariable
    }
}
