/*
 * Collects variable references across the project for a chosen variable group and its descendants.
 * The constructor binds to the current project's "Variable" applet and a start group.
 * GetVariableGroupDic flattens that group's subtree into a case-insensitive map keyed by absolute
 * path. The two GetVariableRefDictionary methods gather every terminal's variable references and
 * rewrite keys of the form variable-plus-property, when the trailing part is a public variable
 * property key and the prefix names a known variable or group, so those references are filed under
 * the variable itself. The Part variant uses the variable-only search and keeps only terminals
 * whose text contains the start group's path.
 */
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class VariableRefData
    {
        #region Property

        public VariableGroup VariableGroup { get; set; }

        public VariableApplet VariableApplet { get; set; }

        public Dictionary<string, List<CrossRefInfo>> Terminals { get; set; }

        #endregion

        /// <summary>
        /// Throws ArgumentException when there is no current project or it has no "Variable"
        /// applet, so a constructed instance always has VariableApplet set.
        /// </summary>
        public VariableRefData(VariableGroup variableGroup = null)
        {
            var currentProject = ProjectManager.CreateInstance().CurrentProject;
            if (currentProject == null || !currentProject.ServerApplets.ContainsKey("Variable"))
            {
                throw new System.ArgumentException("VariableApplet");
            }

            VariableApplet = currentProject.ServerApplets["Variable"] as VariableApplet;
            // A null argument selects the applet's root group, making the whole variable tree the
            // scope.
            VariableGroup = variableGroup == null ? VariableApplet.RootGroup : variableGroup;
        }

        /// <summary>
        /// The lookup ignores case; if two groups have the same absolute path, the one visited
        /// later replaces the earlier.
        /// </summary>
        public Dictionary<string, VariableGroup> GetVariableGroupDic()
        {
            var variableGroups = new List<VariableGroup>();
            this.AddVariableGroups(this.VariableGroup, variableGroups);
            var resultDic = new Dictionary<string,VariableGroup>(System.StringComparer.InvariantCultureIgnoreCase);
            foreach (var item in variableGroups)
            {
                resultDic[item.AbsolutePath] = item;
            }
            return resultDic;
        }
        
        /// <summary>
        /// Adds the group before its children, giving a depth-first pre-order list that includes
        /// the start group itself; every call recurses into all ChildGroups.
        /// </summary>
        public void AddVariableGroups(VariableGroup variableGroup, List<VariableGroup> variableGroups)
        {
            variableGroups.Add(variableGroup);
            foreach (var child in variableGroup.ChildGroups)
            {
                AddVariableGroups(child, variableGroups);
            }
        }

        #region Local Method

        /// <summary>
        /// Keys in the result are variable or group paths and are compared case-insensitively, so
        /// references that differ only in case are merged.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> GetVariableRefDictionary()
        {
            var crossRefMaster = CrossRefMap.Search();

            var crossRefs = crossRefMaster.GetTerminals();

            var dic = new Dictionary<string, List<CrossRefInfo>>(System.StringComparer.InvariantCultureIgnoreCase);
            var variableGroupDic = this.GetVariableGroupDic();
            // The public property keys of the variable model types; a trailing path segment is
            // only treated as a property when it appears here.
            var _keysDic = LantaDex.RTDB.Config.Common.KeysVerify.GetPublicKeys<VariableBase, AnalogVariable, DigitalVariable, TextVariable>()
;
          
            foreach (CrossRefModel crossRef in crossRefs)
            {
                var searchedDic = crossRef.SearchAllVariables();
                if(searchedDic==null)
                {
                    continue;
                }
                // The keys are copied to a list first because the loop removes and adds keys in
                // searchedDic while iterating.
                foreach (var key in searchedDic.Keys.ToList())
                {
                    var lastName = DIAView.Common.CrossReferenceModel.Common.PathHelper.LastStr(key);
                    if (!_keysDic.ContainsKey(lastName))
                    {
                        continue;
                    }

                    // A key that already names an existing variable or group is kept as it is and
                    // not split.
                    if (Variable.ViewModel.VariableGroupViewModel.FindVariableViewModel(key) != null
                        || variableGroupDic.ContainsKey(key))
                    {
                        continue;
                    }
                    // This guards the Remove below, which needs room for the trailing segment plus
                    // one separator character.
                    if (key.Length <= lastName.Length)
                    {
                        continue;
                    }
                    // Cuts off the trailing segment and the one character before it; for example,
                    // with key "G1.V1.Value" (11 characters) and lastName "Value" (5), Remove(11 -
                    // 5 - 1 = 5) leaves "G1.V1".
                    var newVariableName = key.Remove(key.Length - lastName.Length - 1);
                    if (Variable.ViewModel.VariableGroupViewModel.FindVariableViewModel(newVariableName) != null
                        || variableGroupDic.ContainsKey(newVariableName))
                    {
                        // The references are moved from the full key to the variable key, and each
                        // records the variable as its Value and the cut-off segment as its
                        // PropertyName, so property uses count as uses of the variable.
                        var list = searchedDic[key];
                        searchedDic.Remove(key);
                        foreach (var item in list)
                        {
                            (item.ScriptInfo as DIAView.Common.CrossReferenceModel.ScriptHelper.VariableTextInfo).Value = newVariableName;
                            (item.ScriptInfo as DIAView.Common.CrossReferenceModel.ScriptHelper.VariableTextInfo).PropertyName = lastName;
                            DIAView.Common.CrossReferenceModel.Common.Helper.AddKeyValue(searchedDic, newVariableName, item);
                        }
                        
                    }
                }

                if (null != searchedDic)
                    dic.Merge(searchedDic);
            }
            return dic;
        }
        #endregion

        #region Variable

        /// <summary>
        /// Returns true only for terminals of a variable cross-reference type with non-empty text;
        /// the match is a lower-cased substring test, so the path may appear anywhere in the text.
        /// </summary>
        private bool ContainVariableGroup(CrossRefModel crossRefModel, string variableGroupName)
        {
            if (crossRefModel.ModelInfo.TypeInfo != null && DIAView.Common.CrossReferenceModel.Common.Helper.IsVariable(crossRefModel.ModelInfo.TypeInfo.CrossRefType)
                && !string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
            {
                // Callers pass the group name already lower-cased, since only the text is lowered
                // here.
                return crossRefModel.ModelInfo.Text.ToLower().IndexOf(variableGroupName) > -1;
            }
            return false;
        }

        /// <summary>
        /// Unlike GetVariableRefDictionary, this uses CrossRefMap.SearchVariable and does not skip
        /// keys that already name a variable or group before trying the split.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> GetVariableRefDictionaryPart()
        {
            var crossRefMaster = CrossRefMap.SearchVariable();

            var crossRefs = crossRefMaster.GetTerminals();
            var dic = new Dictionary<string, List<CrossRefInfo>>(System.StringComparer.InvariantCultureIgnoreCase);
            var variableGroupDic = this.GetVariableGroupDic();
            var _keysDic = LantaDex.RTDB.Config.Common.KeysVerify.GetPublicKeys<VariableBase, AnalogVariable, DigitalVariable, TextVariable>();
            var currentPath = VariableGroup.AbsolutePath.ToLower();
            foreach (CrossRefModel crossRef in crossRefs)
            {
                // Terminals whose text does not contain the start group's path are dropped before
                // their variables are searched.
                if (!ContainVariableGroup(crossRef, currentPath))
                {
                    continue;
                }
                var searchedDic = crossRef.SearchAllVariables();
                if (searchedDic == null)
                {
                    continue;
                }
                foreach (var key in searchedDic.Keys.ToList())
                {
                    var lastName = DIAView.Common.CrossReferenceModel.Common.PathHelper.LastStr(key);
                    if (!_keysDic.ContainsKey(lastName))
                    {
                        continue;
                    }
                    if (key.Length <= lastName.Length)
                    {
                        continue;
                    }
                    // Same split as in GetVariableRefDictionary: for "G1.V1.Value" with lastName
                    // "Value", Remove(5) gives "G1.V1".
                    var newVariableName = key.Remove(key.Length - lastName.Length - 1);
                    if (Variable.ViewModel.VariableGroupViewModel.FindVariableViewModel(newVariableName) != null
                        || variableGroupDic.ContainsKey(newVariableName))
                    {
                        var list = searchedDic[key];
                        searchedDic.Remove(key);
                        foreach (var item in list)
                        {
                            (item.ScriptInfo as DIAView.Common.CrossReferenceModel.ScriptHelper.VariableTextInfo).Value = newVariableName;
                            (item.ScriptInfo as DIAView.Common.CrossReferenceModel.ScriptHelper.VariableTextInfo).PropertyName = lastName;
                            DIAView.Common.CrossReferenceModel.Common.Helper.AddKeyValue(searchedDic, newVariableName, item);
                        }
                    }
                }

                if (null != searchedDic)
                    dic.Merge(searchedDic);
            }
            return dic;
        }
        #endregion

    }
}
