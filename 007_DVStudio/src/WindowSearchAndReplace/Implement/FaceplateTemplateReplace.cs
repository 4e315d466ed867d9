/*
 * Rewrites variable references inside faceplate templates from a cross-reference tree whose leaves
 * mark what to replace. Replace finds the template branch and flattens its window nodes into a
 * path-keyed map through GetWinPathList. For each path it either edits the template open in the
 * editor or edits the XML loaded from disk. ReplaceObject picks a replacer from the node's
 * DisplayType and passes it the template or the XML node. Saving is deferred: AddSaveAction and
 * AddXmlSaveAction register one closure per file in the OperateContext, and GetOrAddXmlDoc caches
 * loaded documents there, so the caller must put both dictionaries into the context before calling
 * Replace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Xaml;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DVStudio.ViewModel;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.RTDB.Framework;
using Resource = DVStudio.Resources.Resource;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// The three fields are rebuilt or overwritten by each Replace or ReplaceObject call, so
    /// between calls they hold only the values the last call left behind.
    /// </summary>
    class FaceplateTemplateReplace
    {
        #region 私有变量

        /// <summary>
        /// Key: full template file path, made of the save directory plus folder names plus the
        /// window node name, then trimmed; value: that window's cross-reference node, whose
        /// descendants say what to replace.
        /// </summary>
        private Dictionary<string, CrossRefModel> _windowPathCrossRefModelDictionaryCollection;
        /// <summary>
        /// Templates currently open in the editor, keyed by path; a path found here is edited in
        /// memory instead of through its XML file.
        /// </summary>
        private Dictionary<string, HMIFaceplateTemplate> _openedWindowDictionaryCollection;
        /// <summary>
        /// Replacer chosen by the most recent ReplaceObject call; it is overwritten on every call.
        /// </summary>
        private IWindowVariableReplaceBase _iWindowVariableReplaceBase;

        #endregion

        /// <summary>
        /// 替换项目中terminals下所有需要替换的变量
        /// 替换方法由Iwindowvariablereplacebase提供
        /// </summary>
        /// <param name="terminals">需要替换变量的工程下的所有子项的集合</param>
        /// <returns>若未替换任何变量则返回false，反之返回true</returns>
        /// 
        public bool Replace(IList<CrossRefModel> terminals)
        {
            try
            {
                bool hasReplace = false;
                // A Project terminal is searched for its first child whose display name is the
                // template resource name; a terminal that is itself that template node is used
                // directly and ends the scan. Each hit allocates a fresh map, so a later hit
                // discards the paths gathered earlier.
                foreach (CrossRefModel terminal in terminals)
                {
                    //获得顶层节点名字为项目名的节点集合
                    if (String.Equals(terminal.ModelInfo.TypeInfo.DisplayType, "Project", StringComparison.CurrentCultureIgnoreCase))
                    {
                        foreach (CrossRefModel child in terminal.Children)
                        {
                            //获得窗口模板的节点集合
                            if (String.Equals(child.ModelInfo.TypeInfo.DisplayName, Resource.Fpt,
                                StringComparison.OrdinalIgnoreCase))
                            {
                                _windowPathCrossRefModelDictionaryCollection = new Dictionary<string, CrossRefModel>();
                                // Template files live under the project directory in
                                // HMIFaceplateManager.SaveDirectory, and GetWinPathList appends
                                // folder and window names to this base.
                                string windowPathBase = Path.Combine(
                                    ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory,
                                    HMIFaceplateManager.SaveDirectory);
                                GetWinPathList(child, windowPathBase);
                                break;
                            }
                        }

                        // Project terminals never fall through to the template-node test below.
                        continue;
                    }

                    //顶层节点即为窗口模板节点的情况
                    if (String.Equals(terminal.ModelInfo.TypeInfo.DisplayName, Resource.Fpt,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        _windowPathCrossRefModelDictionaryCollection = new Dictionary<string, CrossRefModel>();
                        string windowPathBase = Path.Combine(
                            ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory,
                            HMIFaceplateManager.SaveDirectory);
                        GetWinPathList(terminal, windowPathBase);
                        break;
                    }
                }

                // The main window's DataContext must be a MainViewModel, otherwise the cast yields
                // null and the call throws; the path map must also have been built by one of the
                // branches above. Any exception here reaches the outer catch, which logs it and
                // returns false.
                _openedWindowDictionaryCollection =
                    (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedFaceplates();

                foreach (var pair in _windowPathCrossRefModelDictionaryCollection)
                {
                    if (_openedWindowDictionaryCollection.ContainsKey(pair.Key))
                    {
                        // For an open template the changes are made on the live HMI object, and
                        // its save action writes that object back as XAML to the same path.
                        hasReplace = ReplaceOpenedWindow(pair.Value, _openedWindowDictionaryCollection[pair.Key]);
                        AddSaveAction(pair.Key, _openedWindowDictionaryCollection[pair.Key]);
                    }
                    else
                    {
                        //替换没打开窗口上的变量
                        XmlDocument xmlDoc = GetOrAddXmlDoc(pair.Key);
                        // GetOrAddXmlDoc reuses a document already loaded in this context, so
                        // several Replace calls in one context edit the same in-memory XML; a
                        // document with no root element is left untouched and gets no save action.
                        if (xmlDoc.DocumentElement != null)
                        {
                            hasReplace = ReplaceNoOpenedWindow(pair.Value, xmlDoc.DocumentElement);
                            try
                            {
                                // A missing SaveActions entry is only logged here, so the edits
                                // stay in the cached document without being scheduled; the
                                // AddSaveAction call for open templates has no such guard and ends
                                // the whole method through the outer catch.
                                AddXmlSaveAction(pair.Key, xmlDoc);
                            }
                            catch (Exception ex)
                            {
                                CoreLogger.Error(ex);
                            }
                        }
                    }
                }

                return hasReplace;
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Keys into OperateContext.Context.Items for the per-context dictionaries: cached XML
        /// documents and pending save actions, both keyed by file path.
        /// </summary>
        internal const string SaveXmlDocs = nameof(SaveXmlDocs);

        internal const string SaveActions = nameof(SaveActions);

        /// <summary>
        /// Registers a save of the open template to fptFilePath without running it; throws
        /// InvalidOperationException when the context holds no Dictionary&lt;string, Action&gt;
        /// under SaveActions.
        /// </summary>
        internal static void AddSaveAction(string fptFilePath, HMIElement element)
        {
            if (OperateContext.Context.Items.TryGetValue(SaveActions, out var o))
            {
                if (o is Dictionary<string, Action> ds)
                {
                    // Indexer assignment rather than Add: registering the same path twice keeps
                    // only the latest closure, so each file is written once when the caller runs
                    // the actions.
                    ds[fptFilePath] = () =>
                    {
                        SaveAsXaml.Save(fptFilePath, element);
                    };
                    return;
                }
            }


            throw new InvalidOperationException("OperateContext can not find SaveActions");
        }

        /// <summary>
        /// XML counterpart of AddSaveAction; the closure captures the document itself, so edits
        /// made to it after registration are still written out.
        /// </summary>
        internal static void AddXmlSaveAction(string fptFilePath, XmlDocument doc)
        {
            if (OperateContext.Context.Items.TryGetValue(SaveActions, out var o))
            {
                if (o is Dictionary<string, Action> ds)
                {
                    ds[fptFilePath] = () =>
                    {
                        doc.Save(fptFilePath);
                    };
                    return;
                }
            }


            throw new InvalidOperationException("OperateContext can not find SaveActions");
        }

        /// <summary>
        /// Returns the document cached for this path in the current context, loading and caching it
        /// on the first request; it relies on the caller having stored a Dictionary&lt;string,
        /// XmlDocument&gt; under SaveXmlDocs, and XmlDocument.Load throws if the file is missing or
        /// malformed.
        /// </summary>
        internal static XmlDocument GetOrAddXmlDoc(string fptFilePath)
        {
            if (OperateContext.Context.Items[SaveXmlDocs] is Dictionary<string, XmlDocument> docs &&
                docs.TryGetValue(fptFilePath, out var doc))
            {
                return doc;
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.Load(fptFilePath);
            (OperateContext.Context.Items[SaveXmlDocs] as Dictionary<string, XmlDocument>)[fptFilePath] = xmlDoc;
            return xmlDoc;
        }

        /// <summary>
        /// 替换已打开窗口变量
        /// </summary>
        /// <param name="CrossRefModel">替换变量的节点集合</param>
        /// <param name="window">已打开窗口</param>
        /// <returns>若所有变量都无需替换则为false，反之为true</returns>
        private bool ReplaceOpenedWindow(CrossRefModel CrossRefModel, HMIFaceplateTemplate window)
        {
            bool hasReplace = true;
            foreach (CrossRefModel child in CrossRefModel.Children)
            {
                // A type name containing ':' marks a node that carries its own replacement and
                // also has children to visit, so it is both replaced and recursed into; otherwise
                // non-object nodes are leaves to replace and object nodes are containers that are
                // only walked.
                if (!String.IsNullOrEmpty(child.ModelInfo.TypeInfo.DisplayType) &&
                    child.ModelInfo.TypeInfo.DisplayType.Contains(":"))
                {
                    hasReplace = ReplaceObject(child, window);
                    ReplaceOpenedWindow(child, window);
                    continue;
                }

                if (!child.ModelInfo.IsObj)
                {
                    hasReplace = ReplaceObject(child, window);
                }
                else
                {
                    ReplaceOpenedWindow(child, window);
                }
            }

            return hasReplace;
        }

        /// <summary>
        /// 替换未打开窗口变量
        /// </summary>
        /// <param name="CrossRefModel">替换变量的节点集合</param>
        /// <param name="node">未打开窗口上的节点</param>
        /// <returns>若所有变量都无需替换则为false，反之为true</returns>
        private bool ReplaceNoOpenedWindow(CrossRefModel CrossRefModel, XmlNode node)
        {
            bool hasReplace = true;
            foreach (CrossRefModel child in CrossRefModel.Children)
            {
                // Same walk as ReplaceOpenedWindow, but every level receives the same document
                // root node rather than a descendant.
                if (!String.IsNullOrEmpty(child.ModelInfo.TypeInfo.DisplayType) &&
                    child.ModelInfo.TypeInfo.DisplayType.Contains(":"))
                {
                    hasReplace = ReplaceObject(child, node);
                    // The results of the recursive calls are not checked.
                    ReplaceNoOpenedWindow(child, node);
                }
                else
                {
                    if (!child.ModelInfo.IsObj)
                    {
                        hasReplace = ReplaceObject(child, node);
                    }
                    else
                    {
                        ReplaceNoOpenedWindow(child, node);
                    }
                }
            }

            return hasReplace;
        }

        /// <summary>
        /// 根据窗口存放文件夹和节点模型获得该节点下所有窗口路径
        /// </summary>
        /// <param name="cross">节点集合</param>
        /// <param name="windowPathBase">窗口存放文件夹</param>
        private void GetWinPathList(CrossRefModel cross, string windowPathBase)
        {
            // Depth-first walk: nodes typed Window become entries keyed by their full path, and
            // every other node is treated as a folder whose name extends the path. For example,
            // base Base, folder Motors and window Pump give the key Base\Motors\Pump.
            foreach (CrossRefModel child in cross.Children)
            {
                if (String.Equals(child.ModelInfo.TypeInfo.DisplayType, "Window",
                    StringComparison.OrdinalIgnoreCase))
                {
                    // Trim strips only leading and trailing whitespace of the combined path, not
                    // whitespace inside the segments.
                    string windowPath = Path.Combine(windowPathBase, child.Name).Trim();
                    // The first node seen for a path wins; later duplicates are ignored.
                    if (!_windowPathCrossRefModelDictionaryCollection.ContainsKey(windowPath))
                        _windowPathCrossRefModelDictionaryCollection.Add(windowPath, child);
                }
                else
                {
                    //嵌套文件夹情况
                    string path = Path.Combine(windowPathBase, child.Name).Trim();
                    GetWinPathList(child, path);
                }
            }
        }

        /// <summary>
        /// 获得替换用的类并判断是否需要替换当前子项
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="node">节点和属性可能是xml中的也可能是HMI中</param>
        /// <param name="replaceInfo"></param>
        /// <returns>需要替换则返回true，反之为false</returns>
        private bool ReplaceObject(CrossRefModel CrossRefModel, object node, ReplaceInfoModel replaceInfo = null)
        {
            string DisplayType = CrossRefModel.ModelInfo.TypeInfo.DisplayType;
            // Animation and DisplayItem share one replacer. Any other type goes to the
            // multi-language replacer when its CrossRefType says so, and otherwise to the
            // advanced-control replacer. A fresh replacer is created on every call.
            switch (DisplayType)
            {
                case "Animation":
                case "DisplayItem":
                    _iWindowVariableReplaceBase = new WindowSearchAndReplace.
                        Implement.Window.Replace.WindowVariableAnimationReplaceImplement();
                    break;
                case "Event":
                    _iWindowVariableReplaceBase = new WindowSearchAndReplace.
                        Implement.Window.Replace.WindowVariableActionReplaceImplement();
                    break;
                case "ExtendProperties":
                    _iWindowVariableReplaceBase = new WindowSearchAndReplace.
                        Implement.Window.Replace.ExtensionReplaceImplement();
                    break;
                case "SecurityArea":
                    _iWindowVariableReplaceBase = new WindowSearchAndReplace.
                        Implement.Window.Replace.SecurityAreaReplaceImplement();
                    break;
                default:
                    if (CrossRefModel.ModelInfo.TypeInfo.CrossRefType == DIAView.Common.CrossReferenceModel.Model.CrossRefType.ExpressionMultiLanguageProperty)
                    {
                        _iWindowVariableReplaceBase = new WindowSearchAndReplace.
                            Implement.Window.Replace.MultiLanguagePropertyReplaceImplement();
                    }
                    else
                    {
                        _iWindowVariableReplaceBase = new WindowSearchAndReplace.
                            Implement.Window.Replace.AdvancedControlReplaceImplement();
                    }

                    break;
            }

            // An HMIFaceplateTemplate goes to the in-memory overload, and any other object is cast
            // with 'as XmlNode', which gives null for a non-XML argument. Callers in this class
            // never pass replaceInfo, so only the two-argument overloads run.
            if (node is HMIFaceplateTemplate)
            {
                if (replaceInfo == null)
                    return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as HMIFaceplateTemplate);
                return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as HMIFaceplateTemplate, replaceInfo);
            }
            else
            {
                if (replaceInfo == null)
                    return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as XmlNode);
                return _iWindowVariableReplaceBase.Replace(CrossRefModel, node as XmlNode, replaceInfo);
            }
        }
    }
}
