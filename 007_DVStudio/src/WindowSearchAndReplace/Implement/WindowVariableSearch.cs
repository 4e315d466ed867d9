/*
 * Builds cross-reference trees that show what each HMI graphic page of the current project
 * references, with every window nested under folder nodes taken from its configured relative path.
 * GetAllWindowCollection reads the pages from the "HMI" applet into two dictionaries keyed by
 * absolute file path. Each window then gets a chain of folder and window nodes, and the last node
 * receives the results of SearchAnimationAndActionImplement: taken from the live HMIPanel if the
 * window is open, otherwise looked up by path. The public searches merge these chains under a
 * synthetic "MainWindow" root, then run SetAbsolutePath to spread dotted paths down the tree.
 * Every search rebuilds the shared dictionaries, so each call works on fresh data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using LantaDex.HMI.Core.Common;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.HMI.Core.Core;
using LantaDex.ReportComponent.ExcelExtension;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Framework.Configuration;
using SCADA.RTDB.Model.HMI;


namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// Implements ISearch for windows; instance fields carry state between the collection step and
    /// the tree-building step of a single search.
    /// </summary>
    public class WindowVariableSearch : Interface.ISearch
    {
        #region field

        private CrossRefModel _windowRootCrossRefModel;
        /// <summary>
        /// Handed to every SearchAnimationAndActionImplement created here, so it should be set
        /// before any search method is called.
        /// </summary>
        private WindowControl.SearchModel _searchModel;

        private HMIApplet _hMIApplet;
        private Dictionary<string, string> _allNoOpenedWindowPathCollection;
        /// <summary>
        /// Key is the absolute page file path (project directory combined with the configured
        /// path); value is the path exactly as stored in the applet configuration.
        /// </summary>
        private Dictionary<string, string> _allWindowPathCollection;
        /// <summary>
        /// One tree per window, keyed by absolute path; rebuilt by
        /// GetAllWindowCrossRefModelCollection and GetAllWindowCrossRefModel and read by the
        /// searches that merge it under the root.
        /// </summary>
        private Dictionary<string, CrossRefModel> _allWindowPathCrossRefModelCollection;
        /// <summary>
        /// Subset of _allWindowPathlistCollection that lies under the folder of the current window;
        /// filled by GetCurrentWindowGroup.
        /// </summary>
        private Dictionary<string, List<string>> _currentWindowGroupPathCollection;
        private Dictionary<string, CrossRefModel> _currentWindowGroupCrossRefModelCollection;
        //窗口名允许有字符“\”，会影响到List<string>的分割，所以不能使用List<string>来分割字符串，文件路径是string　＋　List<string>
        private Dictionary<string, List<string>> _allWindowPathlistCollection;
        /// <summary>
        /// Filled once, when the instance is constructed, from the main window's view model; no
        /// method here refreshes it. Construction therefore needs
        /// Application.Current.MainWindow.DataContext to be a MainViewModel. Keys are compared with
        /// the absolute paths from GetAllWindowCollection to decide whether a window is open.
        /// </summary>
        private Dictionary<string, HMIWindow> _allOpenedWindowPathCollection = (Application.Current.MainWindow.DataContext as ViewModel.MainViewModel).GetOpenedWindow();

        #endregion

        #region method

        /// <summary>
        /// 返回窗口通过变量的所有引用
        /// </summary>
        /// <returns></returns>
        public CrossRefModel Search()
        {
            try
            {
                // The whole collect, merge and path-setting sequence runs inside one
                // OperateContext scope, which is disposed before the result reaches the caller.
                using (OperateContext.Create())
                {
                    #region 添加一个解析跨窗口关系的方法，返回全局通过引用变量的关系树

                    // Must run before the merge loop, because it recreates
                    // _allWindowPathCrossRefModelCollection, which the loop reads.
                    GetAllWindowCrossRefModelCollection();

                    #region 新建空头节点树

                    // A fresh root for each call replaces any earlier result held in
                    // _windowRootCrossRefModel, so trees from repeated searches do not pile up.
                    _windowRootCrossRefModel = new CrossRefModel
                    {
                        Name = "MainWindow",
                        ModelInfo = new ModelInfo
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo
                            {
                                DisplayName = DVStudio.Resources.Resource.RibbonBarWindowHeader,
                                DisplayType = "WindowRoot"
                            }
                        }
                    };

                    #endregion

                    foreach (var windowCrossRef in _allWindowPathCrossRefModelCollection)
                    {
                        // Each window's folder chain is merged under the shared root, so windows
                        // in the same folder can end up under one folder node instead of repeated
                        // ones.
                        SearchAndReplaceHelper.MergeTreeHelper(windowCrossRef.Value, _windowRootCrossRefModel);
                    }

                    // Runs after all merging, because each node's path is derived from its
                    // parent's, and the parents must already be in place.
                    SetAbsolutePath(_windowRootCrossRefModel);

                    return _windowRootCrossRefModel;

                    #endregion
                }

            }
            catch (Exception e)
            {
                // Any failure is logged and null is returned, so callers must handle a null tree.
                CoreLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// 返回窗口文件夹通过变量的所有引用
        /// </summary>
        /// <returns></returns>
        public CrossRefModel Search(string nodePath = null)
        {
            // Same as Search(), except that a non-null nodePath limits the result to a single
            // window.
            try
            {
                using (OperateContext.Create())
                {
                    #region 添加一个解析跨窗口关系的方法，返回全局通过引用变量的关系树

                    // A null nodePath includes every window. Otherwise only the window whose
                    // absolute path equals project path + nodePath + ".xaml" is kept; for example,
                    // nodePath "Folder\Page1" selects "<project>\Folder\Page1.xaml".
                    GetAllWindowCrossRefModelCollection(nodePath);

                    #region 新建空头节点树

                    _windowRootCrossRefModel = new CrossRefModel
                    {
                        Name = "MainWindow",
                        ModelInfo = new ModelInfo
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo
                            {
                                DisplayName = DVStudio.Resources.Resource.RibbonBarWindowHeader,
                                DisplayType = "WindowRoot"
                            }
                        }
                    };

                    #endregion

                    foreach (var windowCrossRef in _allWindowPathCrossRefModelCollection)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(windowCrossRef.Value, _windowRootCrossRefModel);
                    }

                    SetAbsolutePath(_windowRootCrossRefModel);

                    return _windowRootCrossRefModel;

                    #endregion
                }

            }
            catch (Exception e)
            {
                CoreLogger.Error(e);
                return null;
            }
        }

        public CrossRefModel SearchHistStorage()
        {
            // No history-storage search exists for windows; this method always returns null.
            return null;
        }

        /// <summary>
        /// Walks the tree recursively and sets ParentAbsolutePath. A "Window" node takes its
        /// display name, which is the file name without extension. Under a node that is not the
        /// root and has a non-empty path, a non-object child copies the parent's path and an object
        /// child appends "." + its Name. For example, window Page1 gives object Button1 the path
        /// "Page1.Button1", and a non-object child of Button1 also gets "Page1.Button1". Folder
        /// nodes never get a path, so they do not prefix the windows beneath them.
        /// </summary>
        private void SetAbsolutePath(CrossRefModel cross)
        {
            if (cross.Children == null) return;
            foreach (var c in (cross.Children as IEnumerable<CrossRefModel>))
            {
                if (c.ModelInfo.TypeInfo.DisplayType.Equals("Window", StringComparison.OrdinalIgnoreCase))
                {
                    c.ModelInfo.ParentAbsolutePath = c.ModelInfo.TypeInfo.DisplayName;
                }
                // Reads c.Parent, so every child reached here must have its Parent set. The
                // case-insensitive compare matches the "MainWindow" root, which keeps direct
                // children of the root from inheriting from it.
                if (!string.Equals(c.Parent.Name, "mainWindow", StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(c.Parent.ModelInfo.ParentAbsolutePath))
                {
                    if (!c.ModelInfo.IsObj)
                    {
                        c.ModelInfo.ParentAbsolutePath = c.Parent.ModelInfo.ParentAbsolutePath;
                    }
                    else
                    {
                        c.ModelInfo.ParentAbsolutePath = c.Parent.ModelInfo.ParentAbsolutePath + "." + c.Name;
                    }
                }
                // Recursion runs after the node's own path is set, so its children can build on
                // that path.
                SetAbsolutePath(c);
            }
        }

        #region 属性

        public CrossRefModel WindowRootCrossRefModel
        {
            set { _windowRootCrossRefModel = value; }
            get { return _windowRootCrossRefModel; }
        }

        public WindowControl.SearchModel SearchModel
        {
            get { return _searchModel; }
            set { _searchModel = value; }
        }


        /// <summary>
        /// Stays null until some search has run GetAllWindowCollection; the setter is private.
        /// </summary>
        public Dictionary<string, string> AllWindowPathCollection
        {
            private set { _allWindowPathCollection = value; }
            get { return _allWindowPathCollection; }
        }
        #endregion
        //获取所有的窗口，按名称分割排序
        private void GetAllWindowCrossRefModelCollection(string nodePath = null)
        {

            #region 调用解析相关方法，获取Dictionary<string, CrossRefModel>构造AllWindowPathCrossRefModelCollection

            // A new dictionary on every call; without it, a second search would throw on a
            // duplicate key in Add.
            _allWindowPathCrossRefModelCollection = new Dictionary<string, CrossRefModel>();

            GetAllWindowCollection();

            foreach (var child in _allWindowPathlistCollection)
            {
                // Plain string equality, so the combined path must match the stored key exactly in
                // case and separators.
                if (nodePath == null || Path.Combine(HmiManager.GetInstance().CommonConversion.GetProjectPath(), nodePath + ".xaml") == child.Key)
                {
                    _allWindowPathCrossRefModelCollection.Add(child.Key, GetSingleWindowCrossRefModelCollection(child));
                }
            }

            #endregion
        }
        //获取所有窗口的信息，包括窗口路径和分割后的窗口名两个字典
        private void GetAllWindowCollection()
        {
            // Both dictionaries are replaced on every call, so every search sees the project's
            // current page list.
            _allWindowPathCollection = new Dictionary<string, string>();
            _allWindowPathlistCollection = new Dictionary<string, List<string>>();

            #region 遍历和解析数据

            // The indexer expects the current project to have an applet under "HMI"; the cast
            // yields null if that applet is not an HMIApplet.
            _hMIApplet =
                    ProjectManager.CreateInstance().CurrentProject.ServerApplets["HMI"] as HMIApplet;

            var windows = _hMIApplet.HmiAppletConfiguration.HMIAppletConfigurationElement
                .GraphicPages;
            var hmiAppletProjectDirectory = ((GlobalConfiguration)_hMIApplet.AppletConfiguration).ProjectDirectory;
            foreach (HMIPage window in windows)
            {
                var path = Path.Combine(hmiAppletProjectDirectory, window.Path);
                // Add throws if two pages resolve to the same absolute path.
                _allWindowPathCollection.Add(path, window.Path);
            }

            //添加解析文件夹分割成为路径
            foreach (var keyValuePair in _allWindowPathCollection.Select(pathEntry =>
            {
                var tmp = pathEntry.Value;
                // Rebuilding the path from directory and file name normalizes its separators
                // before the split.
                tmp = Path.Combine(Path.GetDirectoryName(tmp), Path.GetFileName(tmp));
                var tmp2 = tmp.Split('\\').ToList();
                // Drops the first segment. For a stored path "A\B\Page1.xaml" the list becomes [B,
                // Page1.xaml]. A path with a single segment leaves the list empty, yet
                // GetSingleWindowCrossRefModelCollection needs at least one entry.
                tmp2.RemoveAt(0);
                return new KeyValuePair<string, List<string>>(pathEntry.Key, tmp2);
            }))
            {
                _allWindowPathlistCollection.Add(keyValuePair.Key, keyValuePair.Value);
            }
            #endregion

        }
        //获取单个窗口的交叉引用
        private CrossRefModel GetSingleWindowCrossRefModelCollection(KeyValuePair<string, List<string>> child)
        {
            //获取此窗口文件夹或窗口树结构，作为跨窗口关系树的父树
            List<CrossRefModel> parentCollection = new List<CrossRefModel>();
            // One node per segment. Name keeps the full segment (with ".xaml" on the window),
            // while DisplayName drops the extension.
            foreach (var windowPath in child.Value)
            {
                var parent = new CrossRefModel
                {
                    Name = windowPath,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = Path.GetFileNameWithoutExtension(windowPath)
                        }
                    }
                };
                parentCollection.Add(parent);
            }
            if (parentCollection.Count > 0)
            {
                // Segments ending in ".xaml" become "Window" nodes and all other segments "Folder"
                // nodes; SetAbsolutePath relies on the "Window" value.
                for (var i = parentCollection.Count - 1; i >= 0; i--)
                {
                    if (parentCollection[i].Name.EndsWith(".xaml"))
                    {
                        parentCollection[i].ModelInfo.TypeInfo.DisplayType = "Window";
                    }
                    else
                    {
                        parentCollection[i].ModelInfo.TypeInfo.DisplayType = "Folder";
                    }
                }
                // Links each node as a child of the one before it. For [B, Page1.xaml], B holds
                // Page1.xaml, so index 0 is the top of the chain and the last index is the window.
                for (var i = 1; i < parentCollection.Count; i++)
                {
                    parentCollection[i - 1].Children.Add(parentCollection[i]);
                }
            }

            //解析单窗口交叉引用
            ISearchAnimationAndAction searchAnimationAndAction =
                new SearchAnimationAndActionImplement { SearchModel = _searchModel };
            //判断窗口是否被打开
            if (_allOpenedWindowPathCollection.ContainsKey(child.Key))
            {

                var crossRefModel = searchAnimationAndAction.Search(
                    _allOpenedWindowPathCollection[child.Key] as HMIPanel);
                //单窗口交叉引用树加入进父树，完成
                if (crossRefModel != null && crossRefModel.Children.Count != 0)
                {
                    foreach (var cross in crossRefModel.Children)
                    {
                        // Results attach below the window node, the last node in the chain, not
                        // below a folder.
                        SearchAndReplaceHelper.MergeTreeHelper(cross, parentCollection[parentCollection.Count - 1]);
                    }
                }
            }
            else
            {
                var crossRefModel = searchAnimationAndAction.Search(child.Key);
                //单窗口交叉引用树加入进父树，完成
                if (crossRefModel != null && crossRefModel.Children.Count != 0)
                {
                    foreach (var cross in crossRefModel.Children)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(cross, parentCollection[parentCollection.Count - 1]);
                    }
                }
            }

            // Returns the top folder, or the window itself if it has no folder, so the caller
            // merges the whole chain.
            return parentCollection[0];
        }//获取单个窗口的交叉引用
        //寻找当前窗口
        public CrossRefModel SearchCurrentWindow(string currentWindowPath)
        {

            #region 调用解析相关方法，获取Dictionary<string, CrossRefModel>构造AllWindowPathCrossRefModelCollection
            // Builds the window dictionaries only. Just the requested window is converted, not
            // every page.
            GetAllWindowCollection();
            // First throws InvalidOperationException if no page has exactly this absolute path,
            // and this method does not catch it.
            var temp = _allWindowPathlistCollection.First(item => item.Key == currentWindowPath);
            if (!temp.IsNull())
            {
                var curCrossRefModel = GetSingleWindowCrossRefModelCollection(temp);
                // A local root is used, so _windowRootCrossRefModel from earlier searches stays
                // unchanged.
                var windowRootCrossRefModel = new CrossRefModel
                {
                    Name = "MainWindow",
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = DVStudio.Resources.Resource.RibbonBarWindowHeader,
                            DisplayType = "WindowRoot"
                        }
                    }
                };
                SearchAndReplaceHelper.MergeTreeHelper(curCrossRefModel, windowRootCrossRefModel);
                SetAbsolutePath(windowRootCrossRefModel);
                return windowRootCrossRefModel;
            }
            return null;
        }
        #endregion
        //寻找当前窗口的窗口组
        public List<CrossRefModel> SearchCurrentWindowGroup(string currentWindowPath)
        {
            // Rebuilt on each call, which keeps the Add below from meeting keys left over from an
            // earlier group search.
            _currentWindowGroupCrossRefModelCollection = new Dictionary<string, CrossRefModel>();
            GetAllWindowCollection();
            GetCurrentWindowGroup(currentWindowPath);
            foreach (var child in _currentWindowGroupPathCollection)
            {
                _currentWindowGroupCrossRefModelCollection.Add(child.Key, GetSingleWindowCrossRefModelCollection(child));
            }

            // Returns per-window chains with no common root and without SetAbsolutePath, so
            // ParentAbsolutePath stays unset in these trees.
            return _currentWindowGroupCrossRefModelCollection.Values.ToList();
        }

        //获取当前窗口与此窗口相关的所有窗口
        private void GetCurrentWindowGroup(string currentWindowPath)
        {
            _currentWindowGroupPathCollection = new Dictionary<string, List<string>>();
            // Removes the last "\" and the file name after it. For example,
            // "D:\Proj\Folder\Page1.xaml" becomes "D:\Proj\Folder". A path with no "\" makes
            // Remove throw.
            var temp = currentWindowPath.Remove(currentWindowPath.LastIndexOf("\\"));
            //此处有可能会出现一个窗口的路径后半段是另一个窗口的路径的前半段，此处采取的方案是只取包含以\结尾的文件夹路径的窗口创建窗口组
            foreach (var windowGroup in _allWindowPathlistCollection.Where((pathEntry) => pathEntry.Key.Contains(temp + "\\")))
            {
                _currentWindowGroupPathCollection.Add(windowGroup.Key, windowGroup.Value);
            }
        }

        //寻找所有的窗口
        public List<CrossRefModel> SearchAllWindows()
        {
            // Unlike Search(), this runs with no OperateContext and no try/catch, so exceptions
            // reach the caller; the chains are returned without a root or paths.
            _allWindowPathCrossRefModelCollection = new Dictionary<string, CrossRefModel>();
            GetAllWindowCollection();
            foreach (var child in _allWindowPathlistCollection)
            {

                _allWindowPathCrossRefModelCollection.Add(child.Key, GetSingleWindowCrossRefModelCollection(child));
            }

            return _allWindowPathCrossRefModelCollection.Values.ToList();
        }


        /// <summary>
        /// Works like GetSingleWindowCrossRefModelCollection, except that searchType chooses
        /// between SearchVariable and the general Search for both open and closed windows.
        /// </summary>
        private CrossRefModel GetWindowCrossRefModelCollection(KeyValuePair<string, List<string>> child, WindowControl.SearchType searchType)
        {
            //获取此窗口文件夹或窗口树结构，作为跨窗口关系树的父树
            List<CrossRefModel> parentCollection =
                (from windowPath in child.Value
                 select new CrossRefModel
                 {
                     Name = windowPath,
                     ModelInfo = new ModelInfo
                     {
                         IsObj = true,
                         TypeInfo = new TypeInfo
                         {
                             DisplayName = Path.GetFileNameWithoutExtension(windowPath)
                         }
                     }
                 }).ToList();

            // Sets every node's DisplayType in one pass, with the same ".xaml" rule as the loop in
            // GetSingleWindowCrossRefModelCollection.
            parentCollection.ForEach(p => { p.ModelInfo.TypeInfo.DisplayType = p.Name.EndsWith(".xaml") ? "Window" : "Folder"; });

            if (parentCollection.Count > 0)
            {
                for (var i = 1; i < parentCollection.Count; i++)
                {
                    parentCollection[i - 1].Children.Add(parentCollection[i]);
                }
            }

            //解析单窗口交叉引用
            ISearchAnimationAndAction searchAnimationAndAction =
                new SearchAnimationAndActionImplement { SearchModel = _searchModel };
            //判断窗口是否被打开
            if (_allOpenedWindowPathCollection.ContainsKey(child.Key))
            {
                CrossRefModel crossRefModel = null;

                if (searchType == WindowControl.SearchType.Variable)
                {
                    crossRefModel = searchAnimationAndAction.SearchVariable(_allOpenedWindowPathCollection[child.Key] as HMIPanel);
                }
                else
                {
                    crossRefModel = searchAnimationAndAction.Search(
                       _allOpenedWindowPathCollection[child.Key] as HMIPanel);
                }

                //单窗口交叉引用树加入进父树，完成
                if (crossRefModel != null && crossRefModel.Children.Count != 0)
                {
                    foreach (var cross in crossRefModel.Children)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(cross, parentCollection[parentCollection.Count - 1]);
                    }
                }
            }
            else
            {
                CrossRefModel crossRefModel = null;
                if (searchType == WindowControl.SearchType.Variable)
                {
                    // For closed windows in variable mode, the result comes through
                    // CrossRefCacheHelper under category "Window" and the window's absolute path.
                    // The lambda that runs SearchVariable on the path is handed to the helper
                    // rather than called here.
                    crossRefModel = CrossRefCacheHelper.GetInstance().GetCrossRefIndex("Window", child.Key,
                        () => searchAnimationAndAction.SearchVariable(child.Key), false);
                }
                else
                {
                    // Non-variable searches on closed windows skip the cache and search the path
                    // directly.
                    crossRefModel = searchAnimationAndAction.Search(child.Key);

                }
                //单窗口交叉引用树加入进父树，完成
                if (crossRefModel != null && crossRefModel.Children.Count != 0)
                {
                    foreach (var cross in crossRefModel.Children)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(cross, parentCollection[parentCollection.Count - 1]);
                    }
                }
            }
            return parentCollection[0];
        }

        /// <summary>
        /// Public counterpart of GetAllWindowCrossRefModelCollection, with the same nodePath
        /// filter; callers read the result from _allWindowPathCrossRefModelCollection through the
        /// search methods.
        /// </summary>
        public void GetAllWindowCrossRefModel(string nodePath, WindowControl.SearchType searchType)
        {
            #region 调用解析相关方法，获取Dictionary<string, CrossRefModel>构造AllWindowPathCrossRefModelCollection

            _allWindowPathCrossRefModelCollection = new Dictionary<string, CrossRefModel>();

            GetAllWindowCollection();

            foreach (var child in _allWindowPathlistCollection)
            {
                // Exact string match against project path + nodePath + ".xaml"; a null nodePath
                // keeps every window.
                if (nodePath == null || Path.Combine(HmiManager.GetInstance().CommonConversion.GetProjectPath(), nodePath + ".xaml") == child.Key)
                {
                    _allWindowPathCrossRefModelCollection.Add(child.Key, GetWindowCrossRefModelCollection(child, searchType));
                }
            }

            #endregion
        }

        /// <summary>
        /// Variable-only version of Search(). It collects with SearchType.Variable, so closed
        /// windows can use cached results, and then builds the root and paths the same way.
        /// </summary>
        public CrossRefModel SearchVariable()
        {
            try
            {
                using (OperateContext.Create())
                {
                    #region 添加一个解析跨窗口关系的方法，返回全局通过引用变量的关系树

                    GetAllWindowCrossRefModel(null, WindowControl.SearchType.Variable);

                    #region 新建空头节点树

                    _windowRootCrossRefModel = new CrossRefModel
                    {
                        Name = "MainWindow",
                        ModelInfo = new ModelInfo
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo
                            {
                                DisplayName = DVStudio.Resources.Resource.RibbonBarWindowHeader,
                                DisplayType = "WindowRoot"
                            }
                        }
                    };

                    #endregion

                    foreach (var windowCrossRef in _allWindowPathCrossRefModelCollection)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(windowCrossRef.Value, _windowRootCrossRefModel);
                    }

                    SetAbsolutePath(_windowRootCrossRefModel);

                    return _windowRootCrossRefModel;

                    #endregion
                }
            }
            catch (Exception e)
            {
                // Logs the exception and returns null instead of a partial tree.
                CoreLogger.Error(e);
                return null;
            }
        }
        #endregion
    }
}
