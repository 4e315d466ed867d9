using System;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.HistoryVariable
{
    /// <summary>
    /// How a history variable is recorded: not at all, on change, or periodically.
    /// </summary>
    public enum VariableRecordItemStorageMode
    {
        None,
        Changed,
        Periodicity
    }

    /// <summary>
    /// A variable whose values are recorded (the classic history).
    /// </summary>
    public class VariableRecordItem : INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public string VariablePath { get; set; } = string.Empty;

        public VariableRecordItemStorageMode StorageMode { get; set; } = VariableRecordItemStorageMode.Changed;

        public double DeadBand { get; set; }

        /// <summary>
        /// Milliseconds between two samples (time sampling).
        /// </summary>
        public int IntervalTime { get; set; } = 1000;

        public VariableRecordGroup ParentGroup { get; set; }
    }

    /// <summary>
    /// A group of history variables.
    /// </summary>
    public class VariableRecordGroup : INamedObject
    {
        private HistoryVariableAppletContext _context;

        public VariableRecordGroup()
        {
            ChildGroups = new NamedCollection<VariableRecordGroup>(g => g.ParentGroup = this, null);
            ChildVariableRecordItems = new NamedCollection<VariableRecordItem>(v => v.ParentGroup = this, null);
        }

        public VariableRecordGroup(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public VariableRecordGroup ParentGroup { get; set; }

        public NamedCollection<VariableRecordGroup> ChildGroups { get; }

        public NamedCollection<VariableRecordItem> ChildVariableRecordItems { get; }

        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        [JsonIgnore]
        public HistoryVariableAppletContext HistoryVariableAppletContext
        {
            get { return ParentGroup != null ? ParentGroup.HistoryVariableAppletContext : _context; }
            internal set { _context = value; }
        }
    }

    /// <summary>
    /// The history variables of a project.
    /// </summary>
    public class HistoryVariableApplet : ServerApplet
    {
        public HistoryVariableApplet()
        {
            Context = new HistoryVariableAppletContext(this);
        }

        public VariableRecordGroup RootGroup { get; set; } = new VariableRecordGroup("HistoryVariable");

        [JsonIgnore]
        public HistoryVariableAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.HistoryVariableAppletContext = Context;
        }
    }

    public class HistoryVariableAppletContext
    {
        public HistoryVariableAppletContext(HistoryVariableApplet applet)
        {
            HistoryVariableApplet = applet;
        }

        public HistoryVariableApplet HistoryVariableApplet { get; }
    }
}
