/*
 * Backs the replace feature: it looks up a variable's displayed type, opens the variable browser
 * to pick a path, and supplies the reference map keyed by path. When it shares VariableRefData
 * with RefObjView, GetObjectRefDic reuses the Terminals already built by GetRefObj.
 */
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Variable;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class RefReplace : ICrossRefReplace
    {
        public VariableRefData VariableRefData { get; set; }

        public RefReplace(VariableRefData variableRefData)
        {
            this.VariableRefData = variableRefData;
        }

        public string GetRefObjType(string str)
        {
            // Returns an empty string when no variable exists at the given path.
            VariableViewModel theItem = VariableGroupViewModel.FindVariableViewModel(str, VariableGroupViewModel.GetInstance(this.VariableRefData.VariableGroup, false));
            if (theItem == null) return string.Empty;
            return theItem.DisplayVariableType;
        }

        public bool CanBrowse()
        {
            return true;
        }

        public string OpenBrowserGetResult(string variablePath)
        {
            // Opens a modal browser owned by the main window with the current path preselected;
            // the call blocks until the browser closes, and its ResultExpression is returned as
            // the browser left it.
            VariableBrowser.View.VariableBrowser theVariableBrowser = new VariableBrowser.View.VariableBrowser(ScadaServer.GetInstance(true).Project.ProgramInterface, "Var") { Owner = Application.Current.MainWindow };
            theVariableBrowser.SetSelectPath(variablePath);
            theVariableBrowser.ShowDialog();
            return theVariableBrowser.ResultExpression;
        }

        public IDictionary<string, VisualNode> GetObjectRefDic()
        {
            // Uses the cached Terminals if present and otherwise rebuilds the map; Terminals is
            // then reset to null so the next call reads fresh data. The result compares keys
            // ignoring case, so two source keys differing only in case make ToDictionary throw.
            Dictionary<string, List<CrossRefInfo>> terminalReferenceRef = this.VariableRefData.Terminals == null ? this.VariableRefData.GetVariableRefDictionary() : this.VariableRefData.Terminals;
            this.VariableRefData.Terminals = null;
            return terminalReferenceRef.ToDictionary(delegate (KeyValuePair<string, List<CrossRefInfo>> keyValueItem)
            {
                return keyValueItem.Key;
            }, delegate (KeyValuePair<string, List<CrossRefInfo>> keyValueItem)
            {
                return CrossRefContentViewModel.ConvertToNode(keyValueItem.Value);
            }, new EqualityComparerString());
        }
    }
}
