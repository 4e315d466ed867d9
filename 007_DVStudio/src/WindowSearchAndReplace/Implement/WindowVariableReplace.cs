/*
 * Replaces variable and control references inside HMI graphic windows by walking a cross-reference
 * tree. Both public Replace overloads first find the window branch among the terminals and map
 * each window node to a file path under the project's GraphicPages directory. For each mapped path
 * they then either edit the live HMIWindow, if that path is open in the main view model, or load
 * the file as an XmlDocument and edit its nodes. The edits recurse through cross-reference
 * children, and ReplaceObject picks a concrete IWindowVariableReplaceBase for each child by its
 * DisplayType. Results are written back through SaveAsXaml, deferred save actions, or
 * XmlDocument.Save.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xaml;
using System.Xml;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Xaml;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DVStudio.ViewModel;
using DVStudio.WindowSearchAndReplace.Interface;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Framework;
using System.IO;
using DVStudio.WindowSearchAndReplace.Implement.Window.Replace;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    public class WindowVariableReplace:IReplace
    {
        /// <summary>
        /// Maps a trimmed full window file path to that window's cross-reference node. It is filled
        /// by GetWinPathList, and for a repeated path the first node found is kept. It is only
        /// rebuilt when a window branch is found, so if no terminal matches it keeps whatever an
        /// earlier call left.
        /// </summary>
        private Dictionary<string, CrossRefModel> _windowPathCrossRefModelDictionaryCollection;
        /// <summary>
        /// Opened windows keyed by file path, taken from MainViewModel. A window counts as open,
        /// and is edited live, only when its key equals the path built by GetWinPathList exactly.
        /// </summary>
        private Dictionary<string, HMIWindow> _openedWindowDictionaryCollection;
        private XmlNode _rootElement;
        /// <summary>
        /// Holds the strategy chosen by the last dispatch. It is overwritten before every use, so
        /// it is only meaningful right after it is assigned.
        /// </summary>
        private IWindowVariableReplaceBase _iWindowVariableReplaceBase;

        /// <summary>
        /// 根据cross reference model替换窗口变量
        /// </summary>
        /// <param name="terminals"></param>
        /// <returns></returns>
        public bool Replace(IList<CrossRefModel> terminals)
        {
            try
            {
                var replaceRst = false;

                // A terminal of type "Project" is searched one level down for the child whose
                // DisplayName equals the window ribbon header. Any other terminal must itself
                // carry that DisplayName.
                foreach (var rootModel in terminals)
                {
                    if (string.Equals(rootModel.ModelInfo.TypeInfo.DisplayType, "Project", StringComparison.CurrentCultureIgnoreCase))
                    {
                        foreach (var rootModelChild in rootModel.Children)
                        {
                            if (
                                !string.Equals(rootModelChild.ModelInfo.TypeInfo.DisplayName, Resources.Resource.RibbonBarWindowHeader, StringComparison.OrdinalIgnoreCase)) continue;

                            _windowPathCrossRefModelDictionaryCollection = new Dictionary<string, CrossRefModel>();
                            // The window tree is rooted at the project directory's GraphicPages
                            // folder; a project directory "Proj" gives the base
                            // "Proj\GraphicPages".
                            var windowPath = Path.Combine(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory, "GraphicPages");
                            GetWinPathList(rootModelChild, windowPath);
                            // This break leaves only the child loop, so the outer loop goes on and
                            // a later Project terminal that also matches rebuilds the map.
                            break;
                        }
                    }
                    else
                    {
                        if (!string.Equals(rootModel.ModelInfo.TypeInfo.DisplayName, Resources.Resource.RibbonBarWindowHeader, StringComparison.OrdinalIgnoreCase)) continue;

                        _windowPathCrossRefModelDictionaryCollection = new Dictionary<string, CrossRefModel>();
                        var windowPath = Path.Combine(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory, "GraphicPages");
                        GetWinPathList(rootModel, windowPath);

                        // Here a matching non-Project terminal ends the outer loop, so later
                        // terminals are ignored.
                        break;
                    }
                }

                // Assumes the main window's DataContext is a MainViewModel. If it is not, the
                // resulting exception is caught below and the method returns false.
                _openedWindowDictionaryCollection = (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedWindow();

                // replaceRst is overwritten per window, so the returned value reflects the window
                // processed last.
                foreach (var windowPath2CrossRefModelItem in _windowPathCrossRefModelDictionaryCollection)
                {
                    if (_openedWindowDictionaryCollection.ContainsKey(windowPath2CrossRefModelItem.Key))
                    {
                        replaceRst = ReplaceOpenedWindow(windowPath2CrossRefModelItem.Value, _openedWindowDictionaryCollection[windowPath2CrossRefModelItem.Key]);

                        object actions;
                        // When an operate context exists and holds a "SaveActions" item, the save
                        // is registered as an action through FaceplateTemplateReplace instead of
                        // being written now. Otherwise the live window is serialized to its path
                        // immediately.
                        if (OperateContext.HasContext && OperateContext.Context.Items.TryGetValue("SaveActions", out actions))
                        {
                            FaceplateTemplateReplace.AddSaveAction(windowPath2CrossRefModelItem.Key, _openedWindowDictionaryCollection[windowPath2CrossRefModelItem.Key]);
                        }
                        else
                        {
                            SaveAsXaml.Save(windowPath2CrossRefModelItem.Key, _openedWindowDictionaryCollection[windowPath2CrossRefModelItem.Key]);
                        }
                    }
                    else
                    {
                        // For a window that is not open and an operate context that exists, the
                        // document comes from FaceplateTemplateReplace and its save is registered
                        // as an action rather than performed here.
                        if (OperateContext.HasContext)
                        {
                            var doc = FaceplateTemplateReplace.GetOrAddXmlDoc(windowPath2CrossRefModelItem.Key);
                            // A document without a root element is neither edited nor saved.
                            if (doc.DocumentElement != null)
                            {
                                replaceRst = ReplaceNoOpenedWindow(windowPath2CrossRefModelItem.Value, doc.DocumentElement);

                                // Save failures are only logged, so one unsavable window does not
                                // stop the remaining ones.
                                try
                                {
                                    FaceplateTemplateReplace.AddXmlSaveAction(windowPath2CrossRefModelItem.Key, doc);
                                }
                                catch (Exception e)
                                {
                                    LantaDex.HMI.Core.Common.CoreLogger.Error(e); 
                                }
                            }
                        }
                        else
                        {
                            // Without a context the file is read directly. A load failure is not
                            // caught here; it reaches the outer catch, which ends the whole run
                            // with false.
                            var doc = new XmlDocument();
                            doc.Load(windowPath2CrossRefModelItem.Key);

                            if (doc.DocumentElement != null)
                            {
                                replaceRst = ReplaceNoOpenedWindow(windowPath2CrossRefModelItem.Value, doc.DocumentElement);
                                try
                                {
                                    doc.Save(windowPath2CrossRefModelItem.Key);
                                }
                                catch (Exception e)
                                {
                                    LantaDex.HMI.Core.Common.CoreLogger.Error(e); 
                                }
                            }
                        }
                    }
                }

                return replaceRst;
            }
            catch (Exception er)
            {
                // Any uncaught failure during discovery, lookup or editing ends processing of all
                // remaining windows.
                LantaDex.HMI.Core.Common.CoreLogger.Error(er);
                return false;
            }
        }

        /// <summary>
        /// Returns the root element of the XML file at the given path, or null when loading or
        /// parsing throws.
        /// </summary>
        private XmlElement LoadXamlByPath(string widnowPath)
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(widnowPath);

                return doc.DocumentElement;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 查找Cross reference model的子节点是否有window对应的子节点，如果有则替换变量
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="window"></param>
        /// <param name="replaceInfo"></param>
        private void ReplaceOpenedWindow(CrossRefModel CrossRefModel, HMIWindow window, ReplaceInfoModel replaceInfo)
        {
            // Walks the children of a cross-reference node against a live window, dispatching each
            // child to a strategy and counting failed replacements in
            // replaceInfo.ReplacedErrorCount.
            foreach (var crossRefModelChild in CrossRefModel.Children)
            {
                //replace Control name
                if (crossRefModelChild.ModelInfo.TypeInfo.DisplayType == "Control" ||
                    crossRefModelChild.ModelInfo.TypeInfo.DisplayType.Contains("Control:"))
                {
                    // Only a leaf Control node of CrossRefType.Other that is an object is a
                    // control-name candidate. Control nodes that fail these tests fall through to
                    // the animation and display handling below.
                    if (crossRefModelChild.Children.Count == 0 &&
                        (crossRefModelChild.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Other && crossRefModelChild.ModelInfo.IsObj))
                    {
                        // The search text is looked for in ParentAbsolutePath, case-insensitively
                        // unless IsCaseSensitive is set. For example, "tank" matches "Main.Tank1"
                        // only when the search is case-insensitive.
                        if (
                            crossRefModelChild.ModelInfo.ParentAbsolutePath.IndexOf(replaceInfo.SearchContent,
                                replaceInfo.IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            _iWindowVariableReplaceBase = new WindowControlNameReplaceImplement();

                            if (replaceInfo != null)
                            {
                                // A successful rename skips the remaining handling for this child;
                                // a failed one is counted once and also skips it.
                                if (_iWindowVariableReplaceBase.Replace(crossRefModelChild, window, replaceInfo)) continue;

                                replaceInfo.ReplacedErrorCount++;
                                continue;
                            }

                            _iWindowVariableReplaceBase.Replace(crossRefModelChild, window);
                            continue;
                        }
                    }
                }

                //replace animation or display
                if (!string.IsNullOrEmpty(crossRefModelChild.ModelInfo.TypeInfo.DisplayType) &&
                    crossRefModelChild.ModelInfo.TypeInfo.DisplayType.Contains(":"))
                {
                    // A colon-qualified child is first replaced as a whole. Only if that fails are
                    // its own children searched, and that failure is not counted.
                    if (ReplaceObject(crossRefModelChild, window, replaceInfo)) continue;

                    ReplaceOpenedWindow(crossRefModelChild, window, replaceInfo);
                }
                else if (!crossRefModelChild.ModelInfo.IsObj)
                {
                    // A non-object node is a leaf reference, so it is replaced directly and a
                    // failure is counted.
                    if (!ReplaceObject(crossRefModelChild, window, replaceInfo))
                        replaceInfo.ReplacedErrorCount++;
                }
                else
                {
                    // An object without a colon-qualified type acts as a container, so only its
                    // children are processed.
                    ReplaceOpenedWindow(crossRefModelChild, window, replaceInfo);
                }
            }
        }


        /// <summary>
        /// Same traversal as the overload with ReplaceInfoModel, but without control-name handling
        /// or error counting. The result starts true, so a node with no replaceable children yields
        /// true; otherwise it is the last direct ReplaceObject result, and recursive results are
        /// not returned.
        /// </summary>
        private bool ReplaceOpenedWindow(CrossRefModel CrossRefModel, HMIWindow window)
        {
            var replaceRst = true;
            foreach (var cross in CrossRefModel.Children)
            {
                if (!string.IsNullOrEmpty(cross.ModelInfo.TypeInfo.DisplayType) &&
                    cross.ModelInfo.TypeInfo.DisplayType.Contains(":"))
                {
                    replaceRst = ReplaceObject(cross, window);

                    // Unlike the counted variant, a colon-qualified child is both replaced and
                    // recursed into, whether or not its own replacement succeeded.
                    ReplaceOpenedWindow(cross, window);
                }
                else if (!cross.ModelInfo.IsObj)
                {
                    replaceRst = ReplaceObject(cross, window);
                }
                else
                {
                    ReplaceOpenedWindow(cross, window);
                }
            }

            return replaceRst;
        }

        /// <summary>
        /// 替换对象
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="node"></param>
        /// <param name="replaceInfo"></param>
        /// <returns></returns>
        private bool ReplaceObject(CrossRefModel CrossRefModel, object node , ReplaceInfoModel replaceInfo=null)
        {
            // A live HMIWindow is sent to the window overloads of the strategy; any other node is
            // passed through an XmlNode cast, which yields null for non-XmlNode values.
            if (node is HMIWindow)
            {
                switch (CrossRefModel.ModelInfo.TypeInfo.DisplayType)
                {
                    // The same DisplayType table is used in both branches. For example,
                    // "DisplayItem" shares the animation strategy, and "Event" goes to the action
                    // strategy.
                    case "Animation":
                    case "DisplayItem":
                        _iWindowVariableReplaceBase = new WindowVariableAnimationReplaceImplement();
                        break;
                    case "Event":
                        _iWindowVariableReplaceBase = new WindowVariableActionReplaceImplement();
                        break;
                    case "ExtendProperties":
                        _iWindowVariableReplaceBase = new ExtensionReplaceImplement();
                        break;
                    case "SecurityArea":
                        _iWindowVariableReplaceBase = new SecurityAreaReplaceImplement();
                        break;
                    default:
                        // Any other DisplayType, including colon-qualified ones, goes to the
                        // multi-language strategy when the CrossRefType is MultiLanguageProperty.
                        // Everything else goes to the advanced-control strategy.
                        if (CrossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.MultiLanguageProperty)
                        {
                            _iWindowVariableReplaceBase = new MultiLanguagePropertyReplaceImplement();
                        }
                        else
                        {
                            _iWindowVariableReplaceBase = new AdvancedControlReplaceImplement();
                        }
                        break;
                }

                // A null replaceInfo selects the overload without search settings, which is what
                // the single-argument Replace path uses.
                if (replaceInfo == null)
                    return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as HMIWindow);
                return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as HMIWindow, replaceInfo);
            }


            switch (CrossRefModel.ModelInfo.TypeInfo.DisplayType)
            {
                case "Animation":
                case "DisplayItem":
                    _iWindowVariableReplaceBase = new WindowVariableAnimationReplaceImplement();
                    break;
                case "Event":
                    _iWindowVariableReplaceBase = new WindowVariableActionReplaceImplement();
                    break;
                case "ExtendProperties":
                    _iWindowVariableReplaceBase = new ExtensionReplaceImplement();
                    break;
                case "SecurityArea":
                    _iWindowVariableReplaceBase = new SecurityAreaReplaceImplement();
                    break;
                default:
                    if (CrossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.MultiLanguageProperty)
                    {
                        _iWindowVariableReplaceBase = new MultiLanguagePropertyReplaceImplement();
                    }
                    else
                    {
                        _iWindowVariableReplaceBase = new AdvancedControlReplaceImplement();
                    }
                    break;
            }

            // Mirrors the window branch for XML documents of windows that are not open.
            if (replaceInfo == null)
                return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as XmlNode);
            return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as XmlNode, replaceInfo);
        }

        /// <summary>
        /// 查找Cross reference model的子节点是否有window对应的子节点，如果有则替换变量
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="replaceInfo"></param>
        /// <param name="node"></param>
        private void ReplaceNoOpenedWindow(CrossRefModel CrossRefModel, XmlNode node, ReplaceInfoModel replaceInfo)
        {
            // XML counterpart of the live-window walk. The same document root node is passed
            // unchanged to every level and every strategy, so locating the matching element inside
            // it is left to the strategy.
            foreach (var crossRefModelChild in CrossRefModel.Children)
            {
                //replace Control name
                if (crossRefModelChild.ModelInfo.TypeInfo.DisplayType == "Control" ||
                    crossRefModelChild.ModelInfo.TypeInfo.DisplayType.Contains("Control:"))
                {
                    if (crossRefModelChild.Children.Count == 0 &&
                         (crossRefModelChild.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Other && crossRefModelChild.ModelInfo.IsObj))
                    {
                        if (
                            crossRefModelChild.ModelInfo.ParentAbsolutePath.IndexOf(replaceInfo.SearchContent,
                                replaceInfo.IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            _iWindowVariableReplaceBase = new WindowControlNameReplaceImplement();

                            if (replaceInfo != null)
                            {
                                // A successful rename skips this child; a failure is counted once.
                                if (_iWindowVariableReplaceBase.Replace(crossRefModelChild, node, replaceInfo)) continue;

                                replaceInfo.ReplacedErrorCount++;
                                continue;
                            }

                            _iWindowVariableReplaceBase.Replace(crossRefModelChild, node);
                            continue;
                        }
                    }
                }

                //replace animation or display
                if (!string.IsNullOrEmpty(crossRefModelChild.ModelInfo.TypeInfo.DisplayType) &&
                    crossRefModelChild.ModelInfo.TypeInfo.DisplayType.Contains(":"))
                {
                    // A colon-qualified child is replaced as a whole first, with recursion into
                    // its children only when that fails.
                    if (ReplaceObject(crossRefModelChild, node,replaceInfo)) continue;

                    ReplaceNoOpenedWindow(crossRefModelChild, node,replaceInfo);
                }
                else if (!crossRefModelChild.ModelInfo.IsObj)
                {
                    // Leaf reference nodes are replaced directly, and each failure increments
                    // ReplacedErrorCount.
                    if (!ReplaceObject(crossRefModelChild, node, replaceInfo))
                        replaceInfo.ReplacedErrorCount++;
                }
                else
                {
                    ReplaceNoOpenedWindow(crossRefModelChild, node,replaceInfo);
                }
            }
        }

        /// <summary>
        /// XML counterpart of the uncounted live-window walk. It returns true when no leaf is
        /// replaced, otherwise the last direct ReplaceObject result.
        /// </summary>
        private bool ReplaceNoOpenedWindow(CrossRefModel CrossRefModel, XmlNode node)
        {
            var replaceRst = true;
            foreach (var cross in CrossRefModel.Children)
            {
                if (!string.IsNullOrEmpty(cross.ModelInfo.TypeInfo.DisplayType) &&
                    cross.ModelInfo.TypeInfo.DisplayType.Contains(":"))
                {
                    // The node is already an XmlNode, so the cast here does not change what is
                    // passed.
                    replaceRst = ReplaceObject(cross, node as XmlNode);

                    ReplaceNoOpenedWindow(cross, node);
                }
                else if (!cross.ModelInfo.IsObj)
                {
                    replaceRst = ReplaceObject(cross, node as XmlNode);                    
                }
                else
                {
                    ReplaceNoOpenedWindow(cross, node);
                }
            }

            return replaceRst;
        }

        /// <summary>
        /// Recursively turns the cross-reference tree into file paths. Window nodes become entries,
        /// and every other node extends the base path with its own name before recursing. For
        /// example, base "Proj\GraphicPages", folder "Area1" and window "Main" give the key
        /// "Proj\GraphicPages\Area1\Main".
        /// </summary>
        private void GetWinPathList(CrossRefModel cross, string windowPathBase)
        {
            foreach (var crossRefModel in cross.Children)
            {
                if (string.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayType, "Window", StringComparison.OrdinalIgnoreCase))
                {
                    // Trim acts on the whole combined path, which matters because the key must
                    // equal the opened-window key exactly.
                    var winPath = Path.Combine(windowPathBase, crossRefModel.Name).Trim();

                    // A duplicate path keeps the first node and ignores later ones.
                    if (!_windowPathCrossRefModelDictionaryCollection.ContainsKey(winPath))
                    {
                        _windowPathCrossRefModelDictionaryCollection.Add(winPath, crossRefModel);
                    }
                }
                else
                {
                    var winPath = Path.Combine(windowPathBase, crossRefModel.Name).Trim();

                    GetWinPathList(crossRefModel, winPath);
                }
            }
        }

        /// <summary>
        /// Builds a dotted name by climbing through Folder parents before appending this node's
        /// name, and requires every visited node to have a non-null Parent. With folders A &gt; B,
        /// node C and an empty start, the result is ".A.B.C".
        /// </summary>
        private void GetParentFolderName(CrossRefModel cross, ref string path)
        {
            if (string.Equals(cross.Parent.ModelInfo.TypeInfo.DisplayType, "Folder", StringComparison.OrdinalIgnoreCase))
            {
                GetParentFolderName(cross.Parent, ref path);
            }
            path = (path + "." + cross.Name).Trim();
        }

        /// <summary>
        /// Variant driven by ReplaceInfoModel search settings. A null replaceInfo returns false
        /// immediately, before any window is touched.
        /// </summary>
        public bool Replace(IList<CrossRefModel> terminals, ReplaceInfoModel replaceInfo)
        {
            if (replaceInfo == null) return false;
            try
            {
                // Window discovery matches the single-argument overload, including the break
                // behaviour for Project and non-Project terminals.
                foreach (var rootModel in terminals)
                {

                    if (string.Equals(rootModel.ModelInfo.TypeInfo.DisplayType, "Project", StringComparison.CurrentCultureIgnoreCase))
                    {
                        foreach (var rootModelChild in rootModel.Children)
                        {
                            if (
                                !string.Equals(rootModelChild.ModelInfo.TypeInfo.DisplayName, Resources.Resource.RibbonBarWindowHeader, StringComparison.OrdinalIgnoreCase)) continue;

                            _windowPathCrossRefModelDictionaryCollection = new Dictionary<string, CrossRefModel>();

                            var windowPath = Path.Combine(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory, "GraphicPages");

                            GetWinPathList(rootModelChild, windowPath);

                            break;
                        }
                    }
                    else
                    {
                        if (!string.Equals(rootModel.ModelInfo.TypeInfo.DisplayName, Resources.Resource.RibbonBarWindowHeader, StringComparison.OrdinalIgnoreCase)) continue;

                        _windowPathCrossRefModelDictionaryCollection = new Dictionary<string, CrossRefModel>();
                        var windowPath = Path.Combine(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory, "GraphicPages");
                        GetWinPathList(rootModel, windowPath);

                        break;
                    }
                }

                _openedWindowDictionaryCollection = (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedWindow();

                // Unlike the single-argument overload, there is no operate-context handling here.
                // Open windows are always saved with SaveAsXaml, and closed windows are always
                // loaded and saved directly.
                foreach (var windowPath2CrossRefModelItem in _windowPathCrossRefModelDictionaryCollection)
                {
                    if (_openedWindowDictionaryCollection.ContainsKey(windowPath2CrossRefModelItem.Key))
                    {
                        ReplaceOpenedWindow(windowPath2CrossRefModelItem.Value, _openedWindowDictionaryCollection[windowPath2CrossRefModelItem.Key], replaceInfo);

                        SaveAsXaml.Save(windowPath2CrossRefModelItem.Key, _openedWindowDictionaryCollection[windowPath2CrossRefModelItem.Key]);
                    }
                    else
                    {
                        var doc = new XmlDocument();
                        // A load failure escapes to the outer catch, stopping all remaining
                        // windows with a false result.
                        doc.Load(windowPath2CrossRefModelItem.Key);

                        if (doc.DocumentElement != null)
                        {
                            ReplaceNoOpenedWindow(windowPath2CrossRefModelItem.Value, doc.DocumentElement, replaceInfo);

                            try
                            {
                                doc.Save(windowPath2CrossRefModelItem.Key);
                            }
                            catch (Exception e)
                            {
                                LantaDex.HMI.Core.Common.CoreLogger.Error(e); 
                            }
                        }
                    }
                }

                // Returns true once every window is processed without an escaping exception.
                // Individual failed replacements are reported only through
                // replaceInfo.ReplacedErrorCount.
                return true;
            }
            catch (Exception er)
            {
                // Logged failures here include any missing terminal match, which leaves the path
                // map unset or stale.
                LantaDex.HMI.Core.Common.CoreLogger.Error(er);
                return false;
            }
        }
    }
}
