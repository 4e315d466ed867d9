/*
 * Serializable settings of one history storage condition. HistGroupStorageApplet.InitRootGroup
 * deserializes them from JSON and uses ObjectPath to find the owning group. Every property except
 * ObjectPath carries the script-visible attribute.
 */
using System;
using Script = DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    [Serializable]
    public class HistCondition
    {
        [Script.ScriptVisibleAttribute]
        public string Description { get; set; }

        public string ObjectPath { get; set; }

        [Script.ScriptVisibleAttribute]
        public int IntervalTime { get; set; }

        [Script.ScriptVisibleAttribute]
        public bool IsEnabled { get; set; }

        [Script.ScriptVisibleAttribute]
        public string Name { get; set; }

        [Script.ScriptVisibleAttribute]
        public TriggerMode TriggerMode { get; set; }

    }
}
