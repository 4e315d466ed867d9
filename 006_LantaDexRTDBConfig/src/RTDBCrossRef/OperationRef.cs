/*
 * Maps the project's operation applet onto the cross-reference tree by delegating every search and
 * replace to the singleton view model of the applet's root group. Each method looks the applet up
 * under "Operation" and returns null or false when the entry is not an OperationApplet.
 */
using System.Collections.Generic;
using LantaDex.RTDB.Config.Operation.ViewModel;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Operation;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class OperationRef : ProjectNodeMap
    {
        public override CrossRefModel Search()
        {
            var operationApplet = ScadaServer.GetInstance().Project.ServerApplets["Operation"] as OperationApplet;
            if (null == operationApplet)
            {
                return null;
            }

            return OperationVariableGroupViewModel.GetInstance(operationApplet.RootGroup).Search();
        }

        /// <summary>
        /// Only nodes[0] is applied. The applet is saved only when the replace succeeds, so a
        /// failed replace writes nothing in this call.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes)
        {
            var operationApplet = ScadaServer.GetInstance().Project.ServerApplets["Operation"] as OperationApplet;
            if (null == operationApplet)
            {
                return false;
            }

            var result = OperationVariableGroupViewModel.GetInstance(operationApplet.RootGroup).Replace(nodes[0]);
            if (result)
            {
                operationApplet.OnSave();
            }
            return result;
        }

        /// <summary>
        /// Behaves like the other overload, except that the view model also receives replaceInfo.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            var operationApplet = ScadaServer.GetInstance().Project.ServerApplets["Operation"] as OperationApplet;
            if (null == operationApplet)
            {
                return false;
            }

            var result = OperationVariableGroupViewModel.GetInstance(operationApplet.RootGroup).Replace(nodes[0],replaceInfo);
            if (result)
            {
                operationApplet.OnSave();
            }
            return result;
        }

        /// <summary>
        /// Mirrors Search, but returns the root group's SearchVariable result.
        /// </summary>
        public override CrossRefModel SearchVariable()
        {
            var operationApplet = ScadaServer.GetInstance().Project.ServerApplets["Operation"] as OperationApplet;
            if (null == operationApplet)
            {
                return null;
            }
            return OperationVariableGroupViewModel.GetInstance(operationApplet.RootGroup).SearchVariable();
        }
    }
}
