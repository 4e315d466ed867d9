/*
 * Entry points that create the variable cross-reference windows and checks. Each one builds its
 * own VariableRefData and hands it to the helper objects it uses. Windows come back owned by the
 * main window but not shown. EqualityComparerString supplies the case-insensitive key matching the
 * helpers use.
 */
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.RTDBCrossRef;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections.Generic;
using System.Windows;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class VariableRefView
    {
        #region public inner method

        public Dictionary<string, List<ErrorReferenceInfo>> GetErrorReferenceList()
        {
            // Each call builds fresh statistics, so reference data is recomputed and the
            // confirmation dialog may appear when errors are found.
            VariableRefData crossRefData = new VariableRefData(null);
            RefStatistics statistics = new RefStatistics(crossRefData);
            return statistics.GetErrorReferenceList();
        }

        public static Window CreateVisualObjectWindow()
        {
            VariableRefData variableRefData = new VariableRefData(null);
            // One VariableRefData serves both helpers, so the Terminals built by GetRefObj can be
            // reused by the replace map.
            RefObjView libObjView = new RefObjView(variableRefData);
            RefReplace libReplace = new RefReplace(variableRefData);
            Window varRefWindow = new VisualObjectWindow(libObjView, libReplace) { Owner = Application.Current.MainWindow, Title = Resources.Resource.VariableReferencedBrowser };
            return varRefWindow;
        }

        public static Window CreateReplaceObjectWindow()
        {
            VariableRefData variableRefData = new VariableRefData(null);
            RefReplace libReplace = new RefReplace(variableRefData);
            Window varRefWindow = new ReplaceObjectWindow(libReplace) { Owner = Application.Current.MainWindow, Title = Resources.Resource.VariableReplace };
            return varRefWindow;
        }

        public static Window CreateStatisticsObjectWindow()
        {
            VariableRefData variableRefData = new VariableRefData(null);
            RefStatistics libStatistics = new RefStatistics(variableRefData);
            Window varRefWindow = new RefObjStatisticsView(libStatistics) { Owner = Application.Current.MainWindow, Title = Resources.Resource.VariableStatics };
            return varRefWindow;
        }

        /// <summary>
        /// Same confirmation as RefStatistics.VerifyIfIgnoreVariableRefError: it returns true only
        /// when the dialog result is true.
        /// </summary>
        public static bool VerifyIfIgnoreVariableRefError()
        {
            VerifyReferenceErrorWindow theWindow = new VerifyReferenceErrorWindow() { Owner = Application.Current.MainWindow };
            return theWindow.ShowDialog().GetValueOrDefault() == true;
        }
        #endregion
    }

    public class EqualityComparerString : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Hashing the upper-cased string keeps the hash consistent with the invariant ignore-case
        /// Equals; obj is dereferenced, so a null key throws NullReferenceException.
        /// </summary>
        public int GetHashCode(string obj)
        {
            return obj.ToUpperInvariant().GetHashCode();
        }
    }
}
