/*
 * Connects the alarm server applet to the cross-reference search-and-replace contract. Each call
 * looks up the "Alarm" applet on the current server project and passes the work to the view model
 * of its root alarm group. Search and SearchVariable also keep the returned tree in _rootModel.
 * Replace passes on only the first node of the list and saves the applet when something changed.
 * The one-argument overload stores that save as an action in the current operation context when
 * one exists, and otherwise saves at once.
 */
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using DIAView.Common.Helpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using System;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class AlarmRef : ProjectNodeMap
    {
        /// <summary>
        /// Key in OperateContext.Context.Items under which Replace stores its save action; a later
        /// replace in the same context overwrites the action stored earlier.
        /// </summary>
        internal const string SaveAlarmMultiLangAction = "SaveAlarmMultiLangActions";

        private CrossRefModel _rootModel;

        public override CrossRefModel Search()
        {

            // The as cast gives null when the entry is not an AlarmApplet, and then there is no
            // tree to search.
            AlarmApplet Applet = ScadaServer.GetInstance(true).Project.ServerApplets["Alarm"] as AlarmApplet;

            if (Applet == null) return null;

            // Each Search or SearchVariable call overwrites _rootModel with its latest result.
            _rootModel = AlarmGroupViewModel.GetInstance(Applet.RootGroup,false).Search();

            return _rootModel;
        }


        public override bool Replace(IList<CrossRefModel> nodes)
        {
            AlarmApplet alarmApplet = ScadaServer.GetInstance(true).Project.ServerApplets["Alarm"] as AlarmApplet;
            if (alarmApplet == null) return false;

            // Only nodes[0] is passed on, so the list must hold at least one node.
            bool isReplaced = AlarmGroupViewModel.GetInstance(alarmApplet.RootGroup,false).Replace(nodes[0]);
            if (isReplaced)
            {
                // Inside an operation context the save is stored as an action instead of running
                // now; outside one the applet saves immediately.
                if (OperateContext.HasContext)
                {
                    OperateContext.Context.Items[SaveAlarmMultiLangAction] = new Action(() =>
                    {
                        alarmApplet.OnSave();

                    });
                }
                else
                {
                    alarmApplet.OnSave();
                }
            }
            // Returns true even when nothing was replaced; only the save depends on isReplaced.
            return true;

        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            AlarmApplet Applet = ScadaServer.GetInstance(true).Project.ServerApplets["Alarm"] as AlarmApplet;
            if (Applet == null) return false;

            // This overload passes replaceInfo through and always saves directly, without
            // consulting OperateContext.
            bool isReplaced = AlarmGroupViewModel.GetInstance(Applet.RootGroup,false).Replace(nodes[0], replaceInfo);
            if (isReplaced)
            {
                Applet.OnSave();
            }
            return true;
        }

        public override CrossRefModel SearchVariable()
        {
            AlarmApplet Applet = ScadaServer.GetInstance(true).Project.ServerApplets["Alarm"] as AlarmApplet;

            if (Applet == null) return null;

            _rootModel = AlarmGroupViewModel.GetInstance(Applet.RootGroup,false).SearchVariable();

            return _rootModel;
        }

    }
}
