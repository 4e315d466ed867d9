/*
 * Looks up the historical-storage server applet of the current project and offers two lookups. The
 * first is a case-insensitive map from name to each direct child group of the applet's root
 * storage group. The second is a case-insensitive map of historical-storage variable references
 * collected from every terminal of the cross-reference search. The constructor must succeed before
 * the first lookup is used, because that lookup reads the root group the constructor stores.
 */
using LantaDex.RTDB.Config;
using System;
using System.Windows;

namespace LantaDex.RTDB.Config.RTDBCrossRef.HistGroupsStorage
{
    /// <summary>
    /// 从交叉引用进入配置
    /// </summary>
    public class HistGroupVariableRefView
    {
        /// <summary>
        /// Root storage group of the applet, set by the constructor; GetHistStorageGroupGroupDic
        /// reads only its direct children.
        /// </summary>
        public SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroups HistRootStorageGroup { get; set; }

        public SCADA.RTDB.Model.HistGroupsStorage.HistGroupsStorageApplet HistGroupsStorageApplet { get; set; }

        /// <summary>
        /// 交叉引用的结果
        /// </summary> 
       public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> Terminals { get; set; }

        /// <summary>
        /// Throws ArgumentException when there is no current project or the project has no
        /// "HistGroupsStorage" server applet; otherwise stores that applet and its RootGroup.
        /// </summary>
        public HistGroupVariableRefView(SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup histStorageGroup = null)
        {
            var currProj = SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject;
            if (currProj == null || !currProj.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                throw new ArgumentException("HistGroupsStorageApplet");
            }
            HistGroupsStorageApplet = currProj.ServerApplets["HistGroupsStorage"] as SCADA.RTDB.Model.HistGroupsStorage.HistGroupsStorageApplet;
            HistRootStorageGroup = HistGroupsStorageApplet.RootGroup;
        }

        /// <summary>
        /// 获取数据对像，包含了子数据对像,并包含根据项目配置
        /// </summary>
        /// <returns>返回模型名作为KEY的数据对像</returns>
        public System.Collections.Generic.Dictionary<string, SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup> GetHistStorageGroupGroupDic()
        {
            System.Collections.Generic.List<SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup> variableGroups = new System.Collections.Generic.List<SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup>();
            // Only the root's direct children are copied; groups nested below them are not
            // collected.
            foreach (var item in HistRootStorageGroup.ChildHistRecordGroupCollection)
            {
                variableGroups.Add(item);
            }

            // Names compare case-insensitively, and a later group whose name matches an earlier
            // one overwrites it, so the map holds one group per name.
            var Dic = new System.Collections.Generic.Dictionary<string, SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup>(StringComparer.InvariantCultureIgnoreCase);

            foreach (SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup item in variableGroups)
            {
                Dic[item.Name] = item;
            }
            return Dic;
        }

        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> GetHistStorgeRefDictionary()
        {

            var crossRefModels = DIAView.Common.CrossReferenceModel.CrossRefMap.SearchHistStorge().GetTerminals();

            // Keys compare case-insensitively, so references whose keys differ only in case are
            // kept under one key.
            var results = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var crossRef in crossRefModels)
            {
                var crossRefHistStorgeDic = crossRef.SearchAllHistStorgeVariables();

                // A terminal with no historical-storage references yields null and adds nothing to
                // the results.
                if (crossRefHistStorgeDic == null)
                {
                    continue;
                }
                DIAView.Common.CrossReferenceModel.Common.Helper.Merge(results, crossRefHistStorgeDic);
            }
            return results;
        }


    }
}
