using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.UserScript
{
    /// <summary>
    /// The conditions of an event script (its IntTriggerMode).
    /// </summary>
    public enum TriggerModeType
    {
        Change = 0,
        ChangeToTrue = 1,
        ChangeToFalse = 2,
        KeepTheTrue = 3,
        KeepTheFalse = 4
    }

    /// <summary>
    /// The kind of scripts a user-script group holds.
    /// </summary>
    public enum UserScriptGroupType
    {
        Root,
        Timer,
        Event, ExpressionScript = Event
    }

    /// <summary>
    /// An object renamed in a group: the object and its former name.
    /// </summary>
    public class ObjectRenamedEventArgs : EventArgs
    {
        public ObjectRenamedEventArgs(object item, string oldName)
        {
            Item = item;
            OldName = oldName;
        }

        public object Item { get; }

        public string OldName { get; }
    }

    /// <summary>
    /// A user script: its code (kept encrypted when the user encrypts it) and when it runs.
    /// </summary>
    public abstract class UserScript : INamedObject
    {
        /// <summary>
        /// The key and IV user scripts are encrypted with (<see cref="DIAView.Common.Helpers.Encrypt"/>).
        /// </summary>
        public const string EncryptKey = "SCADA.RTDB.UserScript";
        public const string EncryptCIV = "SCADA.RTDB.UserScriptIV";

        protected UserScript()
        {
        }

        protected UserScript(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public string ScriptContent { get; set; } = string.Empty;

        public bool IsEnable { get; set; } = true;

        /// <summary>
        /// Milliseconds between two runs (timer), or while the condition holds (event).
        /// </summary>
        public int? Interval { get; set; } = 1000;

        /// <summary>
        /// When the script runs (the numbers of the script kind's trigger modes).
        /// </summary>
        public int IntTriggerMode { get; set; }

        public UserScriptGroup ParentGroup { get; set; }
    }

    /// <summary>
    /// A script run on a schedule from its start time.
    /// </summary>
    public class TimerScript : UserScript
    {
        public TimerScript()
        {
        }

        public TimerScript(string name) : base(name)
        {
        }

        public DateTime StartTime { get; set; } = DateTime.Today;

        /// <summary>
        /// The script stops running after EndTime when IsEndTime.
        /// </summary>
        public bool IsEndTime { get; set; }

        public DateTime EndTime { get; set; } = DateTime.Today.AddDays(1);

        /// <summary>
        /// The days of the month it runs on (monthly), separated by commas.
        /// </summary>
        public string MonthDays { get; set; } = string.Empty;

        /// <summary>
        /// The days of the week it runs on (weekly, 0 = Sunday), separated by commas.
        /// </summary>
        public string WeekDays { get; set; } = string.Empty;
    }

    /// <summary>
    /// When a timer script runs (its IntTriggerMode).
    /// </summary>
    public enum TimerTriggerMode
    {
        Start,
        Stop,
        OneShot,
        Periodic,
        Weekly,
        Monthly
    }

    /// <summary>
    /// A script run when its expression changes, becomes or stays true or false.
    /// </summary>
    public class EventScript : UserScript
    {
        public EventScript()
        {
        }

        public EventScript(string name) : base(name)
        {
        }

        public string Expression { get; set; } = string.Empty;
    }

    /// <summary>
    /// A group of user scripts; the root holds the timer and event groups.
    /// </summary>
    public class UserScriptGroup : INamedObject
    {
        /// <summary>
        /// The most groups of one kind a project holds.
        /// </summary>
        public const int MaxUserScriptGroupsCount = 100;

        private string _name;
        private UserScriptAppletContext _context;

        public UserScriptGroup()
        {
            ChildUserScriptGroups = new NamedCollection<UserScriptGroup>(g => { g.ParentGroup = this; OnItemAdded(g); }, null);
            ChildUserScripts = new NamedCollection<UserScript>(s => { s.ParentGroup = this; OnItemAdded(s); }, null);
        }

        public UserScriptGroup(string name, UserScriptGroup parentGroup, UserScriptGroupType groupType) : this()
        {
            _name = name;
            ParentGroup = parentGroup;
            GroupType = groupType;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                string old = _name;
                _name = value;
                if (old != null && old != value)
                {
                    ParentGroup?.OnItemRenamed(this, old);
                    OnItemRenamed(this, old);
                }
            }
        }

        public UserScriptGroupType GroupType { get; set; }

        public UserScriptGroup ParentGroup { get; set; }

        public NamedCollection<UserScriptGroup> ChildUserScriptGroups { get; }

        public NamedCollection<UserScript> ChildUserScripts { get; }

        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        [JsonIgnore]
        public UserScriptAppletContext UserScriptAppletContext
        {
            get { return ParentGroup != null ? ParentGroup.UserScriptAppletContext : _context; }
            internal set { _context = value; }
        }

        public object this[string name]
        {
            get { return (object)ChildUserScriptGroups[name] ?? ChildUserScripts[name]; }
        }

        public event EventHandler<ModelItemEventArgs> ItemAdded;

        public event EventHandler<ObjectRenamedEventArgs> ItemRenamed;

        private void OnItemAdded(object item)
        {
            ItemAdded?.Invoke(this, new ModelItemEventArgs(item));
        }

        internal void OnItemRenamed(object item, string oldName)
        {
            ItemRenamed?.Invoke(this, new ObjectRenamedEventArgs(item, oldName));
        }

        /// <summary>
        /// The child groups of that kind.
        /// </summary>
        public List<UserScriptGroup> GetChildGroupsByType(UserScriptGroupType type)
        {
            return ChildUserScriptGroups.Where(g => g.GroupType == type).ToList();
        }

        /// <summary>
        /// True while the project holds fewer groups of that kind than the most allowed.
        /// </summary>
        public bool CheckAllGroupsCount(UserScriptGroupType type)
        {
            var root = this;
            while (root.ParentGroup != null)
            {
                root = root.ParentGroup;
            }
            return Count(root, type) < MaxUserScriptGroupsCount;
        }

        private static int Count(UserScriptGroup group, UserScriptGroupType type)
        {
            return group.ChildUserScriptGroups.Sum(g => (g.GroupType == type ? 1 : 0) + Count(g, type));
        }

        /// <summary>
        /// True when the name is an identifier that no child of this group uses.
        /// </summary>
        public bool IsValidName(string name)
        {
            return DIAView.Common.Helpers.NameValidationHelper.IsValidIdentifierName(name) && this[name] == null;
        }

        public string GenerateChildGroupDefaultUniqueName(string baseName = "Group")
        {
            return UniqueName.Generate(baseName, n => this[n] != null);
        }
    }

    /// <summary>
    /// The user scripts of a project.
    /// </summary>
    public class UserScriptApplet : ServerApplet
    {
        public UserScriptApplet()
        {
            Context = new UserScriptAppletContext(this);
        }

        public UserScriptGroup RootGroup { get; set; } = new UserScriptGroup("UserScript", null, UserScriptGroupType.Root);

        [JsonIgnore]
        public UserScriptAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.UserScriptAppletContext = Context;
        }
    }

    public class UserScriptAppletContext
    {
        public UserScriptAppletContext(UserScriptApplet applet)
        {
            UserScriptApplet = applet;
        }

        public UserScriptApplet UserScriptApplet { get; }
    }
}
