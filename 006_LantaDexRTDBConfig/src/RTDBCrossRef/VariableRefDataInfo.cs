/*
 * Builds cross-reference data for the current project's Variable applet, starting from one
 * variable group or the applet root. GetVariableGroupDic flattens that group and all its
 * descendants into a path-keyed map, and both reference queries use that map to recognise known
 * owners. GetVariableRefDictionary walks every cross-reference terminal, while
 * GetVariableRefDictionaryPart walks only terminals whose model text contains the group path. In
 * both queries, a reference key whose last segment is a public key of the variable types, and
 * whose remainder names a known variable or group, is moved onto that remainder, and the segment
 * is recorded as the property name. The per-terminal results are merged into one case-insensitive
 * dictionary.
 */
using LantaDex.RTDB.Config;
using System;
using System.Linq;
using System.Windows;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    /// <summary>
    /// 从交叉引用进入配置
    /// </summary>
    public class VariableRefDataInfo
    {
        /// <summary>
        /// Starting group for GetVariableGroupDic and for the path filter in
        /// GetVariableRefDictionaryPart; the constructor sets it to the given group, or to the
        /// applet root when none is passed.
        /// </summary>
        public SCADA.RTDB.Model.Variable.VariableGroup VariableGroup { get; set; }

        public SCADA.RTDB.Model.Variable.VariableApplet VariableApplet { get; set; }

        /// <summary>
        /// 交叉引用的结果
        /// </summary> 
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> Terminals { get; set; }

        /// <summary>
        /// Throws ArgumentException when there is no current project or the project has no
        /// "Variable" server applet.
        /// </summary>
        public VariableRefDataInfo( SCADA.RTDB.Model.Variable.VariableGroup variableGroup = null)
        {
            var currProj = SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject;
            if (currProj == null || !currProj.ServerApplets.ContainsKey("Variable"))
            {
                throw new ArgumentException("VariableApplet");
            }
            VariableApplet = currProj.ServerApplets["Variable"] as SCADA.RTDB.Model.Variable.VariableApplet;
            VariableGroup = (variableGroup == null) ? VariableApplet.RootGroup : variableGroup;
        }

        /// <summary>
        /// 获取数据对像，包含了子数据对像,并包含根据项目配置
        /// </summary>
        /// <returns>返回模型名作为KEY的数据对像</returns>
        public System.Collections.Generic.Dictionary<string, SCADA.RTDB.Model.Variable.VariableGroup> GetVariableGroupDic()
        {
            System.Collections.Generic.List<SCADA.RTDB.Model.Variable.VariableGroup> variableGroups = new System.Collections.Generic.List<SCADA.RTDB.Model.Variable.VariableGroup>();
            // Collects the starting group and every descendant in pre-order.
            AddVariableGroups(VariableGroup, variableGroups);

            var Dic = new System.Collections.Generic.Dictionary<string, SCADA.RTDB.Model.Variable.VariableGroup>(StringComparer.InvariantCultureIgnoreCase);

            foreach (SCADA.RTDB.Model.Variable.VariableGroup item in variableGroups)
            {
                // AbsolutePath keys compare case-insensitively; a later group with the same path
                // overwrites an earlier one.
                Dic[item.AbsolutePath] = item;
            }
            return Dic;
        }

        /// <summary>
        /// 获取数据对像，包含了子数据对像,
        /// </summary>
        public void AddVariableGroups(SCADA.RTDB.Model.Variable.VariableGroup variableGroup, System.Collections.Generic.List<SCADA.RTDB.Model.Variable.VariableGroup> variableGroups)
        {
            // The parent is added before its children, so a root R with children A (which has
            // child A1) and B yields R, A, A1, B; recursion depth equals the nesting depth.
            variableGroups.Add(variableGroup);
            foreach (var item in variableGroup.ChildGroups)
            {
                AddVariableGroups(item, variableGroups);
            }
        }

        /// <summary>
        /// 获取模型交叉引用
        /// </summary> 
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> GetVariableRefDictionary()
        {
            // The stopwatch only supplies elapsed milliseconds for the warning-level log lines
            // below.
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            DIAView.Common.CrossReferenceModel.Model.CrossRefModel crossRefModelAll = DIAView.Common.CrossReferenceModel.CrossRefMap.SearchVariable();
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary kaishi" + watch.ElapsedMilliseconds);
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu");
            
            var crossRefModels = crossRefModelAll.GetTerminals();
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu" + watch.ElapsedMilliseconds);
            var results = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);

            // Built once before the terminal loop, so each owner check is a dictionary lookup
            // instead of a tree walk.
            var variableGroupDic = GetVariableGroupDic();
            // Keys gathered for the base and three concrete variable types; a reference key whose
            // last segment is one of them is treated as a property of its owner.
            var publicKeys = LantaDex.RTDB.Config.Common.KeysVerify.GetPublicKeys<
                SCADA.RTDB.Model.Variable.VariableBase, SCADA.RTDB.Model.Variable.AnalogVariable, SCADA.RTDB.Model.Variable.DigitalVariable, SCADA.RTDB.Model.Variable.TextVariable>();
            foreach (var crossRef in crossRefModels)
            {
                var crossRefVariableDic = crossRef.SearchAllVariables();
                DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu" + watch.ElapsedMilliseconds);
                if (crossRefVariableDic == null)
                {
                    continue;
                }

                // The list is a snapshot, because the loop removes and adds keys in the same
                // dictionary, and enumerating Keys directly would throw InvalidOperationException
                // after the first change. Keys added during the loop are not visited again.
                foreach (var key in crossRefVariableDic.Keys.ToList())
                {
                    //这是一个变量组或变量，需要将变量名去掉
                    var lastStr = DIAView.Common.CrossReferenceModel.Common.PathHelper.LastStr(key);
                    // Keys whose last segment is not a public key are left as they are.
                    if (!publicKeys.ContainsKey(lastStr))
                        continue;

                    // A key that already resolves to a variable or a group stays under its own
                    // path, even if its last segment matches a public key.
                    if (LantaDex.RTDB.Config.Variable.ViewModel.VariableGroupViewModel.FindVariableViewModel(key) != null
                        || variableGroupDic.ContainsKey(key))
                        continue;

                    // Drops the last segment and one separator character before it: for key
                    // "G1.V1.P" (length 7) with last segment "P" (length 1), Remove(5) leaves
                    // "G1.V1".
                    var ownerPath = key.Remove(key.Length - lastStr.Length - 1);
                    //变量查找正确
                    if (LantaDex.RTDB.Config.Variable.ViewModel.VariableGroupViewModel.FindVariableViewModel(ownerPath) != null
                        || variableGroupDic.ContainsKey(ownerPath))
                    {
                        // Reached only when the remainder is a known variable or group; otherwise
                        // the key keeps its entries.
                        DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshuWWW" + watch.ElapsedMilliseconds);
                        var vres = crossRefVariableDic[key];
                        // All entries for the full key are taken off that key and re-added one by
                        // one under the owner path.
                        crossRefVariableDic.Remove(key);

                        foreach (var item in vres)
                        {
                            // Each entry's ScriptInfo is used as VariableTextInfo; for "G1.V1.P"
                            // it ends with Value "G1.V1" and PropertyName "P".
                            var descriptionModle = item.ScriptInfo as DIAView.Common.CrossReferenceModel.ScriptHelper.VariableTextInfo;
                            descriptionModle.Value = ownerPath;
                            descriptionModle.PropertyName = lastStr;
                            DIAView.Common.CrossReferenceModel.Common.Helper.AddKeyValue(crossRefVariableDic, ownerPath, item);
                        }
                    }
                }

                // Adds this terminal's rewritten references to the case-insensitive results shared
                // by all terminals.
                DIAView.Common.CrossReferenceModel.Common.Helper.Merge(results, crossRefVariableDic);
                DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu" + watch.ElapsedMilliseconds);
            }
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu2" + watch.ElapsedMilliseconds);
            return results;
        }

        /// <summary>
        /// 获取模型交叉引用
        /// </summary> 
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> GetVariableRefDictionaryPart()
        {
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            DIAView.Common.CrossReferenceModel.Model.CrossRefModel crossRefModelAll = DIAView.Common.CrossReferenceModel.CrossRefMap.SearchVariable();
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary kaishi" + watch.ElapsedMilliseconds);
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu");

            var crossRefModels = crossRefModelAll.GetTerminals();
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu" + watch.ElapsedMilliseconds);
            var results = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);

            var variableGroupDic = GetVariableGroupDic();
            var publicKeys = LantaDex.RTDB.Config.Common.KeysVerify.GetPublicKeys<
                SCADA.RTDB.Model.Variable.VariableBase, SCADA.RTDB.Model.Variable.AnalogVariable, SCADA.RTDB.Model.Variable.DigitalVariable, SCADA.RTDB.Model.Variable.TextVariable>();

            // Lowercased because ContainVariableGroup searches lowercased model text for it.
            string variableGroupName = VariableGroup.AbsolutePath.ToLower();

            foreach (var crossRef in crossRefModels)
            {
                // Terminals whose model text does not mention the group path are skipped before
                // their references are searched.
                if (!ContainVariableGroup(crossRef,variableGroupName))
                    continue;
                var crossRefVariableDic = crossRef.SearchAllVariables();
                DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu" + watch.ElapsedMilliseconds);
                if (crossRefVariableDic == null)
                {
                    continue;
                }

                // The snapshot is needed for the same reason as in GetVariableRefDictionary: keys
                // are removed and added inside the loop.
                foreach (var key in crossRefVariableDic.Keys.ToList())
                {
                    //这是一个变量组或变量，需要将变量名去掉
                    var lastStr = DIAView.Common.CrossReferenceModel.Common.PathHelper.LastStr(key);
                    if (!publicKeys.ContainsKey(lastStr))
                        continue;

                    // Unlike GetVariableRefDictionary, no check is made on whether the full key
                    // itself resolves, so every key whose last segment is a public key is tested
                    // here; "G1.V1.P" becomes "G1.V1".
                    var ownerPath = key.Remove(key.Length - lastStr.Length - 1);
                    //变量查找正确
                    if (LantaDex.RTDB.Config.Variable.ViewModel.VariableGroupViewModel.FindVariableViewModel(ownerPath) != null
                        || variableGroupDic.ContainsKey(ownerPath))
                    {
                        DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshuWWW" + watch.ElapsedMilliseconds);
                        var vres = crossRefVariableDic[key];
                        crossRefVariableDic.Remove(key);

                        // Same rewrite as in GetVariableRefDictionary: Value becomes the owner
                        // path, PropertyName the removed segment, and the entry moves under the
                        // owner path.
                        foreach (var item in vres)
                        {
                            var descriptionModle = item.ScriptInfo as DIAView.Common.CrossReferenceModel.ScriptHelper.VariableTextInfo;
                            descriptionModle.Value = ownerPath;
                            descriptionModle.PropertyName = lastStr;
                            DIAView.Common.CrossReferenceModel.Common.Helper.AddKeyValue(crossRefVariableDic, ownerPath, item);
                        }
                    }
                }

                // Adds this terminal's references to the shared results.
                DIAView.Common.CrossReferenceModel.Common.Helper.Merge(results, crossRefVariableDic);
                DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu" + watch.ElapsedMilliseconds);
            }
            DIAView.Common.Log.Logger.Warn("GetVariableRefDictionary jieshu2" + watch.ElapsedMilliseconds);
            return results;
        }

        /// <summary>
        /// 是否包含分组
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <param name="variableGroupName"></param>
        /// <returns></returns>
        bool ContainVariableGroup(DIAView.Common.CrossReferenceModel.Model.CrossRefModel crossRefModel, string variableGroupName)
        {
            // Returns true only when the model has type info, that type counts as a variable type,
            // and its text is non-empty.
            if (crossRefModel.ModelInfo.TypeInfo != null
                        && DIAView.Common.CrossReferenceModel.Common.Helper.IsVariable(crossRefModel.ModelInfo.TypeInfo.CrossRefType)
                        && !string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
            {
                // A plain substring test on lowercased text, so the path may appear anywhere in
                // the text; for example, "g1" is found in "g10.v".
                return crossRefModel.ModelInfo.Text.ToLower().IndexOf(variableGroupName) > -1;
            }
            return false;
        }

    }
}
