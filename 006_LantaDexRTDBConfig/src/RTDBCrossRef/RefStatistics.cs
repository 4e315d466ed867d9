/*
 * Computes variable reference statistics for the project and acts on them. GetValidVariablePaths
 * collects every group path and non-struct variable path. GetStatisticsData compares those paths
 * with the referenced paths and splits them into referenced variables, unreferenced variables, and
 * references to paths that are neither variables nor groups. Both methods cache their last result.
 * ClearNotRefObj and ClearNullRefObjBtnEnabled only read these caches, so GetStatisticsData,
 * called directly or through GetStatisticsInfo or GetErrorReferenceList, must run first or they do
 * nothing.
 */
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.CrossReferenceModel.ScriptHelper;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class RefStatistics : ICrossRefStatistics, ICrossRefStaticticsBase
    {
        public VariableRefData VariableRefData { get; set; }

        public RefStatistics(VariableRefData variableRefData)
        {
            this.VariableRefData = variableRefData;
        }

        /// <summary>
        /// Last results of GetValidVariablePaths and GetStatisticsData; they stay null until those
        /// methods run, which the clear methods check.
        /// </summary>
        private Tuple<List<string>, List<string>, Dictionary<string, VariableGroupViewModel>> _cacheValidVariablePaths;
        private Tuple<List<string>, List<string>, List<string>, Dictionary<string, List<CrossRefInfo>>> _cacheStatisticsData;
        /// <summary>
        /// Get the path of all variables and variablegroup of the project
        /// </summary>
        public Tuple<List<string>, List<string>, Dictionary<string, VariableGroupViewModel>> GetValidVariablePaths()
        {
            // Item1 gets variable paths and Item2 group paths; Item3 maps every group and variable
            // path, ignoring case, to the owning group view model, which ClearNotRefObj uses to
            // find where to delete.
            List<string> variablePaths = new List<string>();
            List<string> variableGroupPaths = new List<string>();
            Dictionary<string, VariableGroupViewModel> variableGroupDic = new Dictionary<string, VariableGroupViewModel>(StringComparer.InvariantCultureIgnoreCase);

            List<VariableGroup> variableGroups = new List<VariableGroup>();
            this.VariableRefData.AddVariableGroups(this.VariableRefData.VariableGroup, variableGroups);
            foreach (VariableGroup variableGroup in variableGroups)
            {
                VariableGroupViewModel variableGroupViewModel = VariableGroupViewModel.GetInstance(variableGroup, false);
                #region add path
                string variableGroupPath = variableGroup.AbsolutePath;
                variableGroupPaths.Add(variableGroupPath);
                // Struct members are left out; each path is the group path plus '.' plus the name,
                // e.g. "Var.Tank" and "Level" give "Var.Tank.Level".
                var childrenPaths = variableGroupViewModel.Children.Where(variableViewModel => !variableViewModel.IsStruct).Select(variableViewModel => variableGroupPath + '.' + variableViewModel.Name);
                string[] vPaths = childrenPaths.ToArray();
                variablePaths.AddRange(vPaths);
                #endregion

                #region add VariableGroupViewModel
                // A repeated group path is tolerated only for struct variables, and the first view
                // model is kept; any other repeat throws with the duplicate path.
                if (variableGroupDic.ContainsKey(variableGroupPath))
                {
                    if (!(variableGroup is StructVariable))
                    {
                        throw new Exception(string.Format(Resource.VariableAndVariableGroupDuplicate, variableGroupPath));
                    }
                }
                else
                {
                    variableGroupDic.Add(variableGroupPath, variableGroupViewModel);
                }
                #endregion

                foreach (string vPath in vPaths)
                {
                    // A variable path already in the map, whether from a group or from another
                    // variable and compared ignoring case, throws with that path.
                    if (variableGroupDic.ContainsKey(vPath))
                    {
                        throw new Exception(string.Format(Resource.VariableAndVariableGroupDuplicate, vPath));
                    }
                    variableGroupDic.Add(vPath, variableGroupViewModel);
                }
            }

            Tuple<List<string>, List<string>, Dictionary<string, VariableGroupViewModel>> rsTuple = new Tuple<List<string>, List<string>, Dictionary<string, VariableGroupViewModel>>(variablePaths, variableGroupPaths, variableGroupDic);
            _cacheValidVariablePaths = rsTuple;
            return rsTuple;
        }

        /// <summary>
        /// Get cross reference statistics result
        /// </summary>
        public Tuple<List<string>, List<string>, List<string>, Dictionary<string, List<CrossRefInfo>>> GetStatisticsData()
        {
            Dictionary<string, List<CrossRefInfo>> referenceObjDic = this.VariableRefData.GetVariableRefDictionary();
            Tuple<List<string>, List<string>, Dictionary<string, VariableGroupViewModel>> validVariablePaths = GetValidVariablePaths();
            List<string> validPaths = validVariablePaths.Item1;//project normal variable and element path

            List<string> referenceObjPaths = referenceObjDic.Keys.ToList();

            EqualityComparerString ignoreCaseComparer = new EqualityComparerString();
            // These set operations ignore case and return distinct items from the first sequence,
            // which keeps the original key spelling. Example: valid {Var.a, Var.b} and referenced
            // {var.A, Var.X} give matched {Var.a}, unreferenced {Var.b} and unmatched {Var.X}.
            List<string> varMatchRefPaths = validPaths.Intersect(referenceObjPaths, ignoreCaseComparer).ToList();
            List<string> varNoRefPaths = validPaths.Except(referenceObjPaths, ignoreCaseComparer).ToList();
            List<string> refNoVarPath = referenceObjPaths.Except(validPaths, ignoreCaseComparer).ToList();

            #region get struct variable referenced
            // Unmatched references are kept only if their path is not a known group, so a
            // reference that names a group is not reported.
            List<string> structElemRefNoVarPath = new List<string>();
            Dictionary<string, VariableGroup> variableGroupDic = this.VariableRefData.GetVariableGroupDic();
            foreach (string refNotVarPath in refNoVarPath.ToList())
            {
                if (!variableGroupDic.ContainsKey(refNotVarPath))
                {
                    structElemRefNoVarPath.Add(refNotVarPath);
                }
            }
            #endregion

            // Item1 holds referenced variables, Item2 unreferenced variables, Item3 references to
            // unknown paths and Item4 the full reference map.
            Tuple<List<string>, List<string>, List<string>, Dictionary<string, List<CrossRefInfo>>> rsTuple = new Tuple<List<string>, List<string>, List<string>, Dictionary<string, List<CrossRefInfo>>>(varMatchRefPaths, varNoRefPaths, structElemRefNoVarPath, referenceObjDic);
            _cacheStatisticsData = rsTuple;
            return rsTuple;
        }

        public string GetStatisticsInfo()
        {
            var rs = GetStatisticsData();
            // Format arguments are {0} total variables (referenced plus unreferenced), {1}
            // referenced and {2} unreferenced; e.g. 7 referenced and 3 unreferenced give 10, 7, 3.
            string resultStr = string.Format(Resource.VariableStaticsContent_L1 + "\n" + Resource.VariableStaticsContent_L2 + "\n" + Resource.VariableStaticsContent_L3, rs.Item1.Count + rs.Item2.Count, rs.Item1.Count, rs.Item2.Count);
            return resultStr;
        }

        public bool ClearNullRefObjBtnEnabled()
        {
            // Disabled until statistics have been computed, then enabled only when unreferenced
            // variables exist.
            if (_cacheStatisticsData == null) return false;
            return _cacheStatisticsData.Item2.Count > 0;
        }

        public void ClearNotRefObj()
        {
            if (_cacheValidVariablePaths == null || _cacheStatisticsData == null) return;
            List<string> allNoReferenceObjPaths = _cacheStatisticsData.Item2;
            Dictionary<string, VariableGroupViewModel> allValidVariablePaths = _cacheValidVariablePaths.Item3;

            //remove
            Dictionary<VariableGroupViewModel, List<VariableViewModel>> groupVariableDic = new Dictionary<VariableGroupViewModel, List<VariableViewModel>>();//record all remove variable.Key:group,variable
            // Unreferenced paths are the same strings used as Item3 keys, so the lookup finds
            // them. The variable name is whatever follows the group path and dot: group "Var.G1"
            // (length 6) and path "Var.G1.v3" give Substring(7) = "v3".
            foreach (string noReferenceObjPath in allNoReferenceObjPaths)
            {
                var group = allValidVariablePaths[noReferenceObjPath];
                int incr = group.VariablerGroup.AbsolutePath.Length;
                string variableName = noReferenceObjPath.Substring(incr + 1);
                Helper.AddKeyValue(groupVariableDic, group, group.VariableViewModels[variableName]);
            }

            // Each group deletes its variables in one batch and then saves; only the last Save
            // gets true, e.g. three groups give Save(false), Save(false), Save(true).
            int index = 1;
            foreach (KeyValuePair<VariableGroupViewModel, List<VariableViewModel>> kVPair in groupVariableDic)
            {
                kVPair.Key.DeleteVariable(kVPair.Value);
                kVPair.Key.Save(index == groupVariableDic.Count);
                index++;
            }
        }

        public Dictionary<string, List<ErrorReferenceInfo>> GetErrorReferenceList()
        {
            Dictionary<string, List<ErrorReferenceInfo>> dataSource = new Dictionary<string, List<ErrorReferenceInfo>>();
            var statiscsData = GetStatisticsData();
            Dictionary<string, List<CrossRefInfo>> referenceObjDic = statiscsData.Item4;//key:referenced path,val:referenced info
            
            foreach (string noVarMatchReferencePath in statiscsData.Item3)
            {
                // Item3 strings come from this map's own keys, so the lookup finds them.
                List<CrossRefInfo> refInfos = referenceObjDic[noVarMatchReferencePath];//match refInfos
                foreach (CrossRefInfo refInfo in refInfos)
                {
                    // References from spliced script strings are skipped and never reported as
                    // errors.
                    VariableTextInfo variableTextInfo = refInfo.ScriptInfo as VariableTextInfo;
                    if (variableTextInfo != null && variableTextInfo.IsSplicedString)
                    {
                        continue;
                    }
                    string refString = refInfo.GetRefString();
                    // References with identical text under the same path are recorded only once.
                    if (dataSource.ContainsKey(noVarMatchReferencePath) && dataSource[noVarMatchReferencePath].Any(p => p.RefInfoString == refString))
                    {
                        continue;
                    }
                    ErrorReferenceInfo errorReferenceInfo = new ErrorReferenceInfo { RefInfoString = refString, RefInfo = refInfo };
                    Helper.AddKeyValue(dataSource, noVarMatchReferencePath, errorReferenceInfo);
                }
            }

            // The confirmation dialog appears only when errors exist; confirming it empties the
            // result, so the caller sees no errors.
            if (dataSource.Count > 0)
            {
                if (VerifyIfIgnoreVariableRefError())
                {
                    dataSource.Clear();
                }
            }

            return dataSource;
        }

        /// <summary>
        /// Shows a modal confirmation owned by the main window; a null dialog result counts as
        /// false, so only an explicit true ignores the errors.
        /// </summary>
        public static bool VerifyIfIgnoreVariableRefError()
        {
            VerifyReferenceErrorWindow theWindow = new VerifyReferenceErrorWindow() { Owner = Application.Current.MainWindow };
            return theWindow.ShowDialog().GetValueOrDefault() == true;
        }
    }
}
