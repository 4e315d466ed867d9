using System;
using DIAView.ElectronicSignature;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Operation
{
    /// <summary>
    /// A variable whose writes by an operator are recorded (and may need a signature).
    /// </summary>
    public class OperationVariable : INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// The absolute path of the recorded variable.
        /// </summary>
        public string VariablePath { get; set; } = string.Empty;

        public SignConfirmType SignConfirmType { get; set; }

        /// <summary>
        /// The signature is asked again for each write, not once per session.
        /// </summary>
        public bool ContinueSign { get; set; }

        /// <summary>
        /// The group holding the variable; not written, set again when it joins a group.
        /// </summary>
        [JsonIgnore]
        public OperationGroup ParentGroup { get; set; }

        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }
    }

    /// <summary>
    /// A group of operation variables.
    /// </summary>
    public class OperationGroup : INamedObject
    {
        /// <summary>
        /// A copy of this group and all it holds, belonging to no parent.
        /// </summary>
        public OperationGroup Clone()
        {
            return JsonConvert.DeserializeObject<OperationGroup>(JsonConvert.SerializeObject(this, ServerApplet.Settings), ServerApplet.Settings);
        }

        private OperationAppletContext _context;

        public OperationGroup()
        {
            ChildOperationGroups = new NamedCollection<OperationGroup>(g => { g.ParentGroup = this; OnItemAdded(g); }, OnItemRemoved);
            ChildOperationVariables = new NamedCollection<OperationVariable>(v => { v.ParentGroup = this; OnItemAdded(v); }, OnItemRemoved);
        }

        public OperationGroup(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// The group holding this one; not written, set again when the group joins a parent.
        /// </summary>
        [JsonIgnore]
        public OperationGroup ParentGroup { get; set; }

        public NamedCollection<OperationGroup> ChildOperationGroups { get; }

        /// <summary>
        /// The group of that name; null when there is none.
        /// </summary>
        public OperationGroup this[string name]
        {
            get { return ChildOperationGroups[name]; }
        }

        public NamedCollection<OperationVariable> ChildOperationVariables { get; }

        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        [JsonIgnore]
        public OperationAppletContext OperationAppletContext
        {
            get { return ParentGroup != null ? ParentGroup.OperationAppletContext : _context; }
            internal set { _context = value; }
        }

        public event EventHandler<ModelItemEventArgs> ItemAdded;

        public event EventHandler<ModelItemEventArgs> ItemRemoved;

        private void OnItemAdded(object item)
        {
            ItemAdded?.Invoke(this, new ModelItemEventArgs(item));
        }

        private void OnItemRemoved(object item)
        {
            ItemRemoved?.Invoke(this, new ModelItemEventArgs(item));
        }

        public string GenerateChildGroupDefaultUniqueName(string baseName = "NewOperationGroup")
        {
            return UniqueName.Generate(baseName, n => ChildOperationGroups.ContainsKey(n) || ChildOperationVariables.ContainsKey(n));
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The operation variables of a project, under the root group "Operation".
    /// </summary>
    public class OperationApplet : ServerApplet
    {
        public OperationApplet()
        {
            Context = new OperationAppletContext(this);
        }

        public OperationGroup RootGroup { get; set; } = new OperationGroup("Operation");

        [JsonIgnore]
        public OperationAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.OperationAppletContext = Context;
        }
    }

    public class OperationAppletContext
    {
        public OperationAppletContext(OperationApplet applet)
        {
            OperationApplet = applet;
        }

        public OperationApplet OperationApplet { get; }
    }
}
