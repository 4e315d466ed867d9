/*
 * Models a node in a tree of alarm groups. Each group lazily owns a child group collection and a
 * child alarm collection, both created with this group as parent, so items added to them get
 * ParentGroup set to it. That parent chain produces AbsolutePath and drives the dotted-path
 * searches FindGroup and FindAlarm, which descend one name per recursive call. Alarm counts are
 * plain settable values that callers assign; HasAlarm and AllAlarmCount read them and do not total
 * child groups.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.Alarm
{
    [Serializable]
    public class AlarmGroup
    {
        private AlarmCollection _childAlarms;
        private AlarmGroupCollection _childGroups;
        private string serverAbsolutePath;

        public string ObjectPath { get; set; }

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int UniqueIdentifier { get; set; }

        //标识
        [ScriptVisible(ScriptVisibleLevel.Program)]
        public string Name { get; set; }

        //路径

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public string AbsolutePath
        {
            // Built from the parent chain on every read: with Plant as parent, a group named Line1
            // reports "Plant.Line1".
            get
            {
                if (ParentGroup == null)
                {
                    return Name;
                }
                return ParentGroup.AbsolutePath + "." + Name;
            }
            set
            {
                serverAbsolutePath = value;
            }

        }

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public bool HasAlarm
        {
            get
            {

                // True when the unacknowledged and acknowledged counts add up to more than zero;
                // any exception reads as false.
                try
                {
                    if (AllAlarmCount > 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }


        }

        [ScriptVisible]
        public string Description { get; set; }

        public AlarmGroup ParentGroup { get; set; }

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public AlarmGroupCollection ChildGroups
        {
            get
            {
                //如果没有子组对象
                return _childGroups ?? (_childGroups = new AlarmGroupCollection(this));
            }
            set { _childGroups = value; }
        }

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public AlarmCollection ChildAlarms
        {
            get
            {
                //如果没有子报警对象
                return _childAlarms ?? (_childAlarms = new AlarmCollection(this));
            }
            set { _childAlarms = value; }
        }

        /// <summary>
        ///     未确认报警次数
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int AlarmCount { get; set; }

        /// <summary>
        ///     已确认报警次数
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int AckedAlarmCount { get; set; }

        /// <summary>
        ///     报警次数总和
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int AllAlarmCount
        {
            get { return AlarmCount + AckedAlarmCount; }
        }

        public AlarmGroup()
        {
        }


        /// <summary>
        /// Walks a dotted path one level per call. For "Plant.Line1.Pump" on Plant it looks up
        /// child "Line1" and passes it "Line1.Pump". A path equal to this group's name returns this
        /// group.
        /// </summary>
        public AlarmGroup FindGroup(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // This prefix check is case-sensitive, while child lookups through the collections
            // ignore case.
            if (path != Name && !path.StartsWith($"{Name}."))
            {
                return null;
            }
            var index = path.IndexOf('.');
            if (index < 0)
            {
                return this;
            }
            var childPath = path.Substring(index + 1);
            // Only the first segment picks the child, and the full remaining path is passed on
            // because the child checks its own name as the prefix.
            var childGroup = ChildGroups[childPath.Split('.')[0]];
            if (childGroup != null)
            {
                return childGroup.FindGroup((childPath));
            }
            return null;
        }

        public AlarmBase FindAlarm(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // An alarm path needs at least one dot after this group's name, so a path equal to the
            // group name returns null.
            if (!path.StartsWith($"{Name}."))
            {
                return null;
            }
            var index = path.IndexOf('.');
            var childPath = path.Substring(index + 1);

            // With no dot left, the remainder is an alarm name here. For "Plant.Line1.Pump1" on
            // Plant, Line1 is called with "Line1.Pump1" and then looks up "Pump1" in its own
            // ChildAlarms.
            if (!childPath.Contains("."))
            {
                return ChildAlarms[childPath];
            }
            var childGroup = ChildGroups[childPath.Split('.')[0]];
            if (childGroup != null)
            {
                return childGroup.FindAlarm((childPath));
            }
            return null;
        }

        public object this[string name]
        {
            get
            {
                // Child groups take precedence: when a group and an alarm share a name, the group
                // is returned. The ChildGroups call here also ensures _childGroups exists before
                // the next line reads it.
                if (ChildGroups[name] != null)
                {
                    return _childGroups[name];
                }
                if (ChildAlarms[name] != null)
                {
                    return ChildAlarms[name];
                }
                return null;
            }
        }
    }
}
