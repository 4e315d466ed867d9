/*
 * Script-visible command facade over HistGroupStorageApplet. The applet's Start registers it as
 * HistRecordCmd, and each method passes its arguments unchanged to the applet method of the same
 * name and returns its DataTable.
 */
using System;
using System.Data;
using Script = DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    class HistGroupsStorageCommand
    {
        /// <summary>
        /// Set once in the constructor; the applet creates this object in Start with itself as the
        /// owner.
        /// </summary>
        private HistGroupStorageApplet _histGroupsStorageApplet;
        public HistGroupsStorageCommand(HistGroupStorageApplet histGroupsStorageApplet)
        {
            _histGroupsStorageApplet = histGroupsStorageApplet;
        }
        [Script.ScriptVisibleAttribute]
        public DataTable QueryWithStorageItemName(string histStorageGroupName, string histStorageItemNames, DateTime startTime, DateTime endTime, int rowsCount)
        {
            return _histGroupsStorageApplet.QueryWithStorageItemName(histStorageGroupName, histStorageItemNames, startTime, endTime, rowsCount);
        }

        [Script.ScriptVisibleAttribute]
        public DataTable QueryRealTimeData(string histStorageGroupName)
        {
            return _histGroupsStorageApplet.QueryRealTimeData(histStorageGroupName);
        }
    }
}
