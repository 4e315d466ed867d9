/*
 * Builds a cross-reference tree of every faceplate template in the project, grouped by folder.
 * Template paths come from FaceplateData. Each relative path becomes a chain of Folder nodes
 * ending in a Window node, and the window's references are searched either from its open in-memory
 * template or from its file. Search merges all chains under one root whose DisplayName is the
 * template resource name, which is the name FaceplateTemplateReplace looks for, and
 * SetAbsolutePath then labels descendants with dotted paths. The steps must run in Search's order,
 * since each one reads the dictionaries the previous one fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.Core;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DVStudio.ViewModel;
using DVStudio.WindowSearchAndReplace.Helper;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Data;
using SCADA.HMI.Windows.HMIWindows;
using Resource = DVStudio.Resources.Resource;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    public class FaceplateTemplateSearch
    {
        #region 私有变量

        /// <summary>
        /// This field is read when the object is constructed: the main window's DataContext must
        /// already be a MainViewModel, or construction throws, and templates opened later are not
        /// seen by this instance.
        /// </summary>
        private Dictionary<string, HMIFaceplateTemplate> _allOpenedWindowPathCollection =
            (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedFaceplates();

        private CrossRefModel _windowRootCrossRefModel;
        /// <summary>
        /// Key: absolute template path; value: its project-relative path as given by FaceplateData.
        /// </summary>
        private Dictionary<string, string> _allWindowPathCollection;
        //key:窗口绝对路径，value:窗口节点对象集合
        private Dictionary<string, CrossRefModel> _allWindowPathCrossRefModelCollection;
        //窗口路径每一级绝对路径集合
        private Dictionary<string, List<string>> _allWindowPathlistCollection;
        /// <summary>
        /// Name of the merged root; SetAbsolutePath uses it to recognize top-level children.
        /// </summary>
        private const string RootName = "PanelTemplates";

        #endregion

        /// <summary>
        /// 搜索当前项目中的变量
        /// </summary>
        /// <returns>返回一个节点模型</returns>
        public CrossRefModel Search(string nodePath = null)
        {
            try
            {
                // The search runs inside an OperateContext scope that is disposed before the tree
                // is returned. Any exception, including a template path that repeats, is logged
                // and yields null.
                using (OperateContext.Create())
                {
                    //获得加载路径下所有窗口跟节点的路径集合
                    GetAllWindowCrossRefModelCollection(nodePath);
                    //创建根节点
                    _windowRootCrossRefModel = new CrossRefModel()
                    {
                        Name = RootName,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = Resource.Fpt,
                            }
                        }
                    };
                    //将每一个窗口跟节点信息集合存放到相应文件夹下
                    foreach (var pair in _allWindowPathCrossRefModelCollection)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(pair.Value, _windowRootCrossRefModel);
                    }
                    //给窗口根节点添加绝对路径
                    SetAbsolutePath(_windowRootCrossRefModel);
                    return _windowRootCrossRefModel;
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获得所有窗口的跟节点集合
        /// </summary>
        /// <param name="nodePath">窗口模板节点路径</param>
        private void GetAllWindowCrossRefModelCollection(string nodePath = null)
        {
            //Key -- 窗口绝对路径；Value -- 窗口节点对象集合
            _allWindowPathCrossRefModelCollection =
                new Dictionary<string, CrossRefModel>(StringComparer.OrdinalIgnoreCase);
            //获得全部窗口路径集合
            GetAllWindowCollection();
            
            //遍历窗口节点信息集合
            foreach (var child in _allWindowPathlistCollection)
            {
                // When nodePath is set, only the template whose absolute path equals the project
                // path combined with nodePath plus FaceplateExtension is kept; this != comparison
                // is case-sensitive, unlike the dictionaries. When nodePath is null, every
                // template is included.
                if (null != nodePath && Path.Combine(HmiManager.GetInstance().CommonConversion.GetProjectPath(),
                        nodePath + HMIFaceplateManager.FaceplateExtension) != child.Key)
                    continue;
                
                //把每一个窗口信息集合放到AllWindowPathCrossRefModelCollection里面
                _allWindowPathCrossRefModelCollection.Add(child.Key, GetSingleWindowCrossRefModelCollection(child));
            }
        }

        /// <summary>
        /// 单个窗口下的节点集合
        /// </summary>
        /// <param name="child">窗口绝对路径做Key，文件结构的List做Value</param>
        /// <returns>返回单个窗口的节点信息</returns>
        private CrossRefModel GetSingleWindowCrossRefModelCollection(
            KeyValuePair<string, List<string>> child)
        {
            //存放CrossRefModel对象集合
            List<CrossRefModel> result = new List<CrossRefModel>();
            // One node is created per path segment; Name keeps the segment, and DisplayName drops
            // any extension.
            foreach (var str in child.Value)
            {
                //创建文件结构每一层节点对象
                CrossRefModel cross = new CrossRefModel()
                {
                    Name = str,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayName = Path.GetFileNameWithoutExtension(str)
                        }
                    }
                };
                result.Add(cross);
            }

            //每一层互相嵌套
            if (result.Count > 0)
            {
                // Segments ending in the faceplate extension are typed Window and the rest Folder.
                // The next loop links each node as the child of the previous one, so [Motors,
                // Pump+ext] becomes Motors → Pump.
                for (var i = result.Count - 1; i >= 0; i--)
                {
                    if (result[i].Name.EndsWith(HMIFaceplateManager.FaceplateExtension))
                    {
                        result[i].ModelInfo.TypeInfo.DisplayType = "Window";
                    }
                    else
                    {
                        result[i].ModelInfo.TypeInfo.DisplayType = "Folder";
                    }
                }

                for (int i = 1; i < result.Count; i++)
                {
                    result[i - 1].Children.Add(result[i]);
                }
            }

            SearchAnimationAndActionImplement searchAnimationAndActionImplement =
                new SearchAnimationAndActionImplement();

            // An open template is searched as its in-memory object, and any other template is
            // searched from the file at the key path. In both cases the found children are merged
            // into the last segment node and the top segment is returned; an empty segment list
            // makes these index accesses throw.
            if (_allOpenedWindowPathCollection.ContainsKey(child.Key))
            {
                var model =
                    searchAnimationAndActionImplement.Search(_allOpenedWindowPathCollection[child.Key]);
                if (model != null && model.Children.Count != 0)
                {
                    foreach (CrossRefModel child2 in model.Children)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(child2, result[result.Count - 1]);
                    }
                }
            }
            else
            {
                CrossRefModel model = searchAnimationAndActionImplement.Search(child.Key);
                if (model != null && model.Children.Count != 0)
                {
                    foreach (CrossRefModel child2 in model.Children)
                    {
                        SearchAndReplaceHelper.MergeTreeHelper(child2, result[result.Count - 1]);
                    }
                }
            }

            return result[0];
        }

        /// <summary>
        /// 获得全部的窗口路径集合
        /// </summary>
        private void GetAllWindowCollection()
        {
            //key:控件的绝对路径，Value:窗口路径的File文件夹下的路径
            _allWindowPathCollection = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            //key:控件的绝对路径，value:绝对路径的文件结构List
            _allWindowPathlistCollection = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            string projectPath = HmiManager.GetInstance().CommonConversion.GetProjectPath();
            // A null result leaves both maps empty. Add throws on a path that repeats, ignoring
            // case.
            var data = FaceplateData.TryGet();
            if (data != null)
            {
                foreach (FaceplateConfig faceplate in data.Root.Children)
                {
                    string windowAbsolutPath = Path.Combine(projectPath, faceplate.RelativePath);
                    
                    _allWindowPathCollection.Add(windowAbsolutPath, faceplate.RelativePath);
                }
            }
            //获得每个控件绝对路径下的文件结构List
            foreach (var keyValuePair in _allWindowPathCollection.Select(pathEntry =>
            {
                var relativePath = pathEntry.Value;
                // The relative path is rebuilt from its directory and file name, split on
                // backslashes, and its first segment is dropped. For example, Top\Motors\Pump+ext
                // gives [Motors, Pump+ext], and a one-segment path gives an empty list.
                relativePath = Path.Combine(Path.GetDirectoryName(relativePath), Path.GetFileName(relativePath));
                //做成集合每一项的单词
                var listStr = relativePath.Split('\\').ToList();
                listStr.RemoveAt(0);
                return new KeyValuePair<string, List<string>>(pathEntry.Key, listStr);
            }))
            {
                _allWindowPathlistCollection.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// 设置窗口根节点的绝对路径为根节点的名字（名字在GetAllWindowCrossRefModelCollection（）里添加）
        /// </summary>
        /// <param name="cross"></param>
        private void SetAbsolutePath(CrossRefModel cross)
        {
            // Recursion stops at nodes without a child list.
            if (cross.Children == null)
            {
                return;
            }

            // Window nodes get their display name as path. Below a window, object nodes append '.'
            // plus Name to the parent's path and non-object nodes copy it, e.g. Pump → Pump.Btn1,
            // and Btn1's property children also get Pump.Btn1. Folders get no path, so nodes
            // directly under a folder or under the root inherit nothing.
            foreach (var crossRefModel in cross.Children)
            {
                if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Window", StringComparison.OrdinalIgnoreCase))
                {
                    crossRefModel.ModelInfo.ParentAbsolutePath = crossRefModel.ModelInfo.TypeInfo.DisplayName;
                }

                if (!String.Equals(crossRefModel.Parent.Name, RootName, StringComparison.OrdinalIgnoreCase)
                    && !String.IsNullOrEmpty(crossRefModel.Parent.ModelInfo.ParentAbsolutePath))
                {
                    if (!crossRefModel.ModelInfo.IsObj)
                    {
                        crossRefModel.ModelInfo.ParentAbsolutePath = crossRefModel.Parent.ModelInfo.ParentAbsolutePath;
                    }
                    else
                    {
                        crossRefModel.ModelInfo.ParentAbsolutePath = crossRefModel.Parent.ModelInfo.ParentAbsolutePath + "." + crossRefModel.Name;
                    }
                }

                SetAbsolutePath(crossRefModel);
            }
        }
    }
}
