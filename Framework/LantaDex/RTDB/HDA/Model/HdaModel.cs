using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.DataMember;
using DIAView.Common.Interface;
using LantaDex.RTDB.HDA.Applet;
using LantaDex.RTDB.HDA.Timer;
using Newtonsoft.Json;
using SCADA.RTDB.Model;

namespace LantaDex.RTDB.HDA.Model
{
    /// <summary>
    /// A period records are taken at: every TimeFactor units of TimeBase, from AbsoluteTime when IsEnableAbsoluteTime.
    /// </summary>
    public class CycleRule : ICycleRule, INamedObject
    {
        public CycleRule()
        {
        }

        public CycleRule(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public TimeBase TimeBase { get; set; } = TimeBase.Sec;

        public int TimeFactor { get; set; } = 1;

        public bool IsEnableAbsoluteTime { get; set; }

        /// <summary>
        /// The time anchor of the periods.
        /// </summary>
        public DateTime AbsoluteTime { get; set; } = DateTime.Today;

        /// <summary>
        /// The period in milliseconds.
        /// </summary>
        public long GetIntervalTime()
        {
            return GetIntervalTime(TimeFactor, TimeBase);
        }

        /// <summary>
        /// The period in milliseconds of timeFactor units of timeBase.
        /// </summary>
        public long GetIntervalTime(int timeFactor, TimeBase timeBase)
        {
            switch (timeBase)
            {
                case TimeBase.Millisecond: return timeFactor;
                case TimeBase.Sec: return timeFactor * 1000L;
                case TimeBase.Min: return timeFactor * 60000L;
                case TimeBase.Hour: return timeFactor * 3600000L;
                default: return timeFactor * 86400000L;
            }
        }
    }

    /// <summary>
    /// The cycle rules, by name.
    /// </summary>
    public class CycleRuleCollection : NamedCollection<CycleRule>
    {
        /// <summary>
        /// The names of the rules.
        /// </summary>
        public List<string> GetAllKeys()
        {
            return this.Select(r => r.Name).ToList();
        }
    }

    public class CycleRuleGroup
    {
        public CycleRuleCollection CycleRules { get; } = new CycleRuleCollection();

        [JsonIgnore]
        public StorageModel StorageModel { get; internal set; }
    }

    /// <summary>
    /// A variable recorded into the history database.
    /// </summary>
    public class VarRecord : IVarRecord, INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public string VariablePath { get; set; } = string.Empty;

        public StorageMode StorageMode { get; set; } = StorageMode.CyclicTime;

        public double Deadband { get; set; }

        /// <summary>
        /// The cycle rule of a cyclic record.
        /// </summary>
        public string RuleName { get; set; } = string.Empty;
    }

    public class VarRecordGroup
    {
        public NamedCollection<VarRecord> ChildVariableRecordItems { get; } = new NamedCollection<VarRecord>();

        [JsonIgnore]
        public StorageModel StorageModel { get; internal set; }
    }

    /// <summary>
    /// The history database: where it is and how long it keeps records.
    /// </summary>
    public class HistoryConfig
    {
        public bool IsEnableHistory { get; set; } = true;

        public string ProviderName { get; set; } = "System.Data.SQLite";

        public string ConnectionString { get; set; } = string.Empty;

        public int ConnectionTimeout { get; set; } = 15;

        public string MasterDbName { get; set; } = "HDA";

        /// <summary>
        /// Days records are kept.
        /// </summary>
        public int StorageTime { get; set; } = 30;

        public bool EnableArchive { get; set; }

        public bool EnableAutoArchive { get; set; }

        public string ArchivePath { get; set; } = string.Empty;
    }

    /// <summary>
    /// What the history applet keeps: the records, the cycle rules and the database settings.
    /// </summary>
    public class StorageModel
    {
        public StorageModel()
        {
            Records.StorageModel = this;
            Rules.StorageModel = this;
        }

        public VarRecordGroup Records { get; } = new VarRecordGroup();

        public CycleRuleGroup Rules { get; } = new CycleRuleGroup();

        public HistoryConfig Config { get; set; } = new HistoryConfig();

        [JsonIgnore]
        public HistoryApplet HistoryApplet { get; internal set; }
    }
}
