using System;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// A group of alarms: child groups and alarms, each name unique in the group.
    /// </summary>
    public class AlarmGroup : INamedObject
    {
        public AlarmGroup()
        {
            ChildGroups = new AlarmGroupCollection(this);
            ChildAlarms = new AlarmCollection(this);
        }

        public AlarmGroup(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public AlarmGroup ParentGroup { get; set; }

        public AlarmGroupCollection ChildGroups { get; }

        public AlarmCollection ChildAlarms { get; }

        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        [JsonIgnore]
        public AlarmAppletContext AlarmAppletContext
        {
            get { return ParentGroup != null ? ParentGroup.AlarmAppletContext : _context; }
            internal set { _context = value; }
        }

        private AlarmAppletContext _context;

        public object this[string name]
        {
            get { return (object)ChildGroups[name] ?? ChildAlarms[name]; }
        }

        public event EventHandler<ModelItemEventArgs> ItemAdded;

        public event EventHandler<ModelItemEventArgs> ItemRemoved;

        internal void OnItemAdded(object item)
        {
            ItemAdded?.Invoke(this, new ModelItemEventArgs(item));
        }

        internal void OnItemRemoved(object item)
        {
            ItemRemoved?.Invoke(this, new ModelItemEventArgs(item));
        }

        public string GenerateChildGroupDefaultUniqueName(string baseName = "NewAlarmGroup")
        {
            return UniqueName.Generate(baseName, n => this[n] != null);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class AlarmGroupCollection : NamedCollection<AlarmGroup>
    {
        private readonly AlarmGroup _owner;

        public AlarmGroupCollection(AlarmGroup owner)
        {
            _owner = owner;
        }

        protected override void OnJoin(AlarmGroup item)
        {
            item.ParentGroup = _owner;
            _owner.OnItemAdded(item);
        }

        protected override void OnLeave(AlarmGroup item)
        {
            _owner.OnItemRemoved(item);
        }
    }

    public class AlarmCollection : NamedCollection<AlarmBase>
    {
        private readonly AlarmGroup _owner;

        public AlarmCollection(AlarmGroup owner)
        {
            _owner = owner;
        }

        protected override void OnJoin(AlarmBase item)
        {
            item.ParentGroup = _owner;
            _owner.OnItemAdded(item);
        }

        protected override void OnLeave(AlarmBase item)
        {
            _owner.OnItemRemoved(item);
        }
    }

    /// <summary>
    /// The alarms of a project, under the root group "Alarm".
    /// </summary>
    public class AlarmApplet : ServerApplet
    {
        public AlarmApplet()
        {
            Context = new AlarmAppletContext(this);
        }

        public AlarmGroup RootGroup { get; set; } = new AlarmGroup("Alarm");

        [JsonIgnore]
        public AlarmAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.AlarmAppletContext = Context;
        }
    }

    public class AlarmAppletContext
    {
        public AlarmAppletContext(AlarmApplet applet)
        {
            AlarmApplet = applet;
        }

        public AlarmApplet AlarmApplet { get; }
    }
}
