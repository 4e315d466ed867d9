/*
 * Finds which history-storage records of a history storage group are cross-referenced elsewhere,
 * shows them in a list, and asks the user before the group is renamed or deleted. GetRefObjList
 * calls GetTerminalDic, which gets a dictionary keyed "HistRecord.<group>.<record>". It then wraps
 * each record as a VisualObject, with a yellow icon and its references when the key is found and a
 * gray icon when it is not. Both the dictionary and the list are cached in fields. GetRefObjDic,
 * GetNotRefObjList and RenameVariableGroup read those caches without rebuilding them, so
 * GetRefObjList, or a Query method, has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.RTDBCrossRef;
using DIAView.Common.CrossReferenceModel.Model;
using System.Collections.ObjectModel;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using SCADA.RTDB.Model;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using System.Windows;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.RTDBCrossRef.HistGroupsStorage;
using SCADA.RTDB.Model.HistGroupsStorage;

namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    public class CrossRefHistStorgeVariableList : ICrossRefObjListView
    {
        /// <summary>
        /// Set only by GetTerminalDic and null until then. Later readers get whatever was last
        /// built.
        /// </summary>
        private Dictionary<string, List<CrossRefInfo>> _cacheTermialDic;

        /// <summary>
        /// Once set, GetRefObjList returns it unchanged. QueryDeleteVariableGroup sets it back to
        /// null so the list is rebuilt.
        /// </summary>
        private ObservableCollection<VisualObject> _cacheRefObjList;



        /// <summary>
        /// When not null, these items are listed instead of the group's own records, and they are
        /// the candidates GetNotRefObjList filters.
        /// </summary>
        public List<HistStorageItemViewModel> HistStorgeVariables { get; set; }

        /// <summary>
        /// HistStorgeVariables == null 时用HistStorageGroup 对应变量交叉反向
        /// </summary>
        public HistStorageGroup HistStorageGroup { get; set; }
        /// <summary>
        /// Passes a null item list, so the group's ChildHistRecordItems are listed and a group
        /// header row is added.
        /// </summary>
        public CrossRefHistStorgeVariableList(HistStorageGroup histStorageGroup)
            :this(histStorageGroup, null)
        {
            
        }

        public CrossRefHistStorgeVariableList(HistStorageGroup histStorageGroup, List<HistStorageItemViewModel> histStorageViewModels)
        {
            this.HistStorageGroup = histStorageGroup;
            this.HistStorgeVariables = histStorageViewModels;
        }


        /// <summary>
        /// Builds a new dictionary on every call and overwrites the cached one.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> GetTerminalDic()
        {
           
            HistGroupVariableRefView histGroupVariableRef = new HistGroupVariableRefView(HistStorageGroup);
            _cacheTermialDic = histGroupVariableRef.GetHistStorgeRefDictionary();
            return _cacheTermialDic;
        }

        /// <summary>
        /// 将变量包装成VisualObject
        /// </summary>
        /// <param name="terminalDic">交叉引用的字典</param>
        /// <param name="visualObjectCollection">返回集合</param>
        /// <param name="groupPath">变量的组路径</param>
        /// <param name="historgeItems">变量列表，如果不为空，则只用该列表变量的名字就可以了</param>
        private void ConvertVariablesToVisualObjects(Dictionary<string, List<CrossRefInfo>> terminalDic, ObservableCollection<VisualObject> visualObjectCollection, string groupPath, IEnumerable<HistStorageItemViewModel> historgeItems = null)
        {
            // Both branches do the same thing and differ only in where the records come from.
            if (historgeItems != null)
            {
                foreach (var histVariable in historgeItems)
                {
                    var vo = new VisualObject()
                    {
                        Content = histVariable.Name,
                        Terminal = true,
                        ParentObjPath = groupPath
                    };

                    // For group "G1" and record "T1" the key is "HistRecord.G1.T1". A hit attaches
                    // that key's reference list. A miss leaves CrossRefInfos unassigned, and the
                    // Query methods treat that as "not referenced".
                    string hhestrorageroupName = "HistRecord." + groupPath + "."+ histVariable.Name;
                    if (terminalDic.ContainsKey(hhestrorageroupName))
                    {
                        vo.CrossRefInfos = terminalDic[hhestrorageroupName];
                        vo.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                    }
                    else
                    {
                        vo.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                    }

                    visualObjectCollection.Add(vo);
                }
            }
            else
            {
                // This branch reads HistStorageGroup, so it needs a group.
                foreach(var histStorageItem in this.HistStorageGroup.ChildHistRecordItems)
                {
                    var vo = new VisualObject()
                    {
                        Content = histStorageItem.Name,
                        Terminal = true,
                        ParentObjPath = groupPath
                    };

                    string hhestrorageroupName = "HistRecord." + groupPath + "." + histStorageItem.Name;
                    if (terminalDic.ContainsKey(hhestrorageroupName))
                    {
                        vo.CrossRefInfos = terminalDic[hhestrorageroupName];
                        vo.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                    }
                    else
                    {
                        vo.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                    }

                    visualObjectCollection.Add(vo);
                }
            }
        }

        public ObservableCollection<VisualObject> GetRefObjList()
        {
            // Returns null only when neither an item list nor a group is set.
            if (HistStorgeVariables == null && HistStorageGroup == null)
                return null;
            else if (_cacheRefObjList != null)
                return _cacheRefObjList;
            else
            {
                Dictionary<string, List<CrossRefInfo>> terminalDic = GetTerminalDic();

                ObservableCollection<VisualObject> refObjList = new ObservableCollection<VisualObject>();

                if (HistStorgeVariables != null)
                {
                    // With an explicit item list the result is flat, with no group header row.
                    ConvertVariablesToVisualObjects(terminalDic, refObjList, HistStorageGroup.Name, HistStorgeVariables);
                }
                else
                {
                    // The header row has Terminal false and no CrossRefInfos, so it never counts
                    // as a referenced entry.
                    VisualObject visualObject = new VisualObject()
                    {
                        Content = HistStorageGroup.Name,
                        Terminal = false,
                        IconPath = IconResource.ImagePathDictionary["Variable"]
                    };
                    refObjList.Add(visualObject);

                    ConvertVariablesToVisualObjects(terminalDic, refObjList, HistStorageGroup.Name, null);
                }

                // Later changes to the group or its records are not reflected until this cache is
                // cleared.
                _cacheRefObjList = refObjList;

                return refObjList;
            }
        }

        public Dictionary<string, List<CrossRefInfo>> GetRefObjDic()
        {
            return _cacheTermialDic;
        }


        /// <summary>
        /// Returns the given items that have no key in the cached dictionary. For example, with
        /// group "G1" and items "T1" and "T2", where only "HistRecord.G1.T1" is a key, the result
        /// is [T2]. It returns null before GetTerminalDic has run.
        /// </summary>
        public List<HistStorageItemViewModel> GetNotRefObjList()
        {
            if (HistStorgeVariables == null || HistStorageGroup == null || _cacheTermialDic == null)
                return null;

            string variableGroupPath = HistStorageGroup.Name;
            var resultList = HistStorgeVariables.Where(item => !_cacheTermialDic.ContainsKey("HistRecord."+ variableGroupPath + "." + item.Name)).ToList();
            return resultList;
        }

        /// <summary>
        /// 如果被引用则弹窗提示
        /// </summary>
        /// <param name="newGroupName"></param>
        /// <returns></returns>
        public bool QueryRenameVariableGroup(string newGroupName)
        {
            Logger.Debug("QueryRenameHistStorgeGroup");
            var visualObjectCollection = GetRefObjList();

            // The dialog is shown only when at least one record is referenced. Otherwise the
            // rename is allowed without asking.
            if (visualObjectCollection.Any(item => item.CrossRefInfos != null))
            {
                var visualObjectListWindow = new VisualObjectListWindow(this, string.Format(Resources.Resource.IsRenameVariableGroupName, HistStorageGroup.Name, newGroupName), false) { Owner = Application.Current.MainWindow, Title = Resources.Resource.Tips };
                visualObjectListWindow.ShowDialog();
                // Only Cancel blocks the rename. Any other mode the window returns lets it go
                // ahead.
                if (visualObjectListWindow.SelectMode == VisualObjectListWindow.Mode.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 重组当前组的引用变量引用
        /// </summary>
        /// <param name="oldGroupFullName">重组前的变量组名</param>
        /// <param name="newGroupFullName">重组后的变量组名</param>
        public void RenameVariableGroup(string oldGroupFullName, string newGroupFullName)
        {
            Logger.Debug("RenameHistGroup" + oldGroupFullName + "   " + newGroupFullName);
            // Runs only after the group already carries the new name (a case-insensitive match),
            // the cached list is non-empty, and the two names differ exactly. For example, old
            // "G1", new "G2" and group name "G2" proceeds. A case-only change such as "g2" to "G2"
            // still passes the last check.
            if (HistStorageGroup == null || string.Compare(HistStorageGroup.Name, newGroupFullName,true) != 0
                || _cacheRefObjList == null || _cacheRefObjList.Count == 0 || oldGroupFullName == newGroupFullName)
            {
                return;
            }

            var refReplace = new CrossReferenceView.ViewModel.RefReplace();
            Dictionary<string, string> replaceKeyValue = new Dictionary<string, string>();

            //变量组有变量被引用才开始动作
            foreach (var visiualObj in _cacheRefObjList.Where(item=>item.CrossRefInfos != null))
            {
                // ParentObjPath holds the group name from when the list was built. That is why it
                // rebuilds the old key, for example "HistRecord.G1.T1", which is mapped to
                // "HistRecord.G2.T1".
                string oldRef = "HistRecord." + visiualObj.ParentObjPath + "." + visiualObj.Content;

                // The indexer assignment keeps one entry per old key, even if two rows produce the
                // same key.
                replaceKeyValue[oldRef]= "HistRecord." + newGroupFullName + "." + visiualObj.Content;
            }

            var replaceList = replaceKeyValue.Select(kv => new Tuple<string, string>(kv.Key, kv.Value)).ToList();

            // Uses the cached dictionary built under the old name, which is the one whose keys
            // match the old references.
            refReplace.Replace(_cacheTermialDic, replaceList);
        }


        public bool QueryDeleteVariableGroup()
        {
            Logger.Debug("QueryDeleteVariableGroup");
            // Cleared so the check below rebuilds both the dictionary and the list from the
            // current references instead of reusing a cached result.
            _cacheRefObjList = null;

            var visualObjectCollection = GetRefObjList();

            if (visualObjectCollection.Any(item => item.CrossRefInfos != null))
            {
                var visualObjectListWindow = new CrossReferenceView.View.VisualObjectListWindow(this, Resources.Resource.TheRemovedVariableIsReferencedCannotRemove , false) { Owner = Application.Current.MainWindow, Title = Resources.Resource.Tips };
                visualObjectListWindow.ShowDialog();
                if (visualObjectListWindow.SelectMode == CrossReferenceView.View.VisualObjectListWindow.Mode.Cancel)
                {
                    return false;
                }
            }

            return true;
        }


    }
}
