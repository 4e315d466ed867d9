/*
 * Replaces variable references inside web window pages, working from a cross-reference result
 * tree. Replace finds the web window root node, maps each window's file path under the project's
 * WebGraphicPages directory to its tree node, then edits each page's JSON. For a window that is
 * open, the in-memory content is edited and the grouped change records are sent to the main view
 * model to refresh it; for any other window, the file is rewritten on disk. Per-node edits go to
 * one of two implementation classes, chosen by display type, which append records to the shared
 * replacedData list.
 */
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.Common;
using DVStudio.Resources;
using DVStudio.ViewModel;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Replace;
using Newtonsoft.Json.Linq;
using SCADA.RTDB.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Text;
using System.Windows;

namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Replace
{
    public class WebWindowVariableReplace : IReplace
    {
        private readonly string folder = "Folder".Trim();
        private readonly string project = "Project".Trim();
        private readonly string rootName = "WebWindowRoot".Trim();
        private readonly string webWindow = "Window".Trim();
        private readonly string webWindowRoot = "WindowRoot".Trim();

        /// <summary>
        /// Key is a window file path built by GetWinPathList and value is that window's node; a new
        /// map is created each time a web window root node is found.
        /// </summary>
        private Dictionary<string, CrossRefModel> _webWindowPathCrossRefModelDictionaryCollection;
        /// <summary>
        /// Content of the open web windows from the main view model, keyed by file path and
        /// compared against the keys of the map above.
        /// </summary>
        private Dictionary<string, Dictionary<string, Object>> _openedWebWindowDictionaryCollection;
        private IWebWindowVariableReplaceBase _iWebWindowVariableReplaceBase;
        /// <summary>
        /// Passed by ref to every per-node implementation, so records from all nodes of one window
        /// land in the same list.
        /// </summary>
        private List<WebReplacedData> replacedData;

        public bool Replace(IList<CrossRefModel> terminals)
        {
            try
            {
                replacedData = new List<WebReplacedData>();

                foreach (CrossRefModel item in terminals)
                {
                    // For a project node, its children are searched for the web window root; the
                    // inner break stops after the first root but the outer loop continues to later
                    // terminals.
                    if (string.Equals(item.ModelInfo.TypeInfo.DisplayType, project, StringComparison.CurrentCultureIgnoreCase))
                    {
                        foreach (CrossRefModel child in item.Children)
                        {
                            if (string.Equals(child.ModelInfo.TypeInfo.DisplayName, Resource.WebWindowRootNodeCaption, StringComparison.OrdinalIgnoreCase))
                            {
                                _webWindowPathCrossRefModelDictionaryCollection =
                                   new Dictionary<string, CrossRefModel>();

                                // Gives "<project directory>\WebGraphicPages", the base that the
                                // window node names are appended to.
                                string windowPath = Path.Combine(
                                    ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory,
                                    "WebGraphicPages");

                                GetWinPathList(child, windowPath);
                                break;

                            }
                        }
                    }
                    else if (string.Equals(item.ModelInfo.TypeInfo.DisplayName, Resource.WebWindowRootNodeCaption, StringComparison.OrdinalIgnoreCase))
                    {
                        _webWindowPathCrossRefModelDictionaryCollection =
                                   new Dictionary<string, CrossRefModel>();

                        string windowPath = Path.Combine(
                            ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory,
                            "WebGraphicPages");

                        GetWinPathList(item, windowPath);
                        break;
                    }
                }

                // If the DataContext is not a MainViewModel the cast yields null, the call throws,
                // and the catch turns this into a false result.
                _openedWebWindowDictionaryCollection = (System.Windows.Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedWebWindow();

                foreach (var item in _webWindowPathCrossRefModelDictionaryCollection)
                {
                    if (_openedWebWindowDictionaryCollection.ContainsKey(item.Key))
                    {
                        // The open window's object is serialized and parsed into a fresh token, so
                        // edits go to that token; only the change records reach the window,
                        // through ReFreshWebWindow.
                        string contentJson = SearchAndReplaceHelper.SerializeJSON(_openedWebWindowDictionaryCollection[item.Key]);
                        if (!string.IsNullOrEmpty(contentJson))
                        {
                            var jToken = SearchAndReplaceHelper.DeserializeJSON(contentJson);
                            // Reset per open window, so each refresh carries only that window's
                            // records.
                            replacedData = new List<WebReplacedData>();
                            ReplaceWebWindow(item.Value, jToken);

                            var replaceData = SearchAndReplaceHelper.SerializeJSON(WebReplacedDataCollections(replacedData));
                            (System.Windows.Application.Current.MainWindow.DataContext as MainViewModel)
                                .ReFreshWebWindow(item.Key, replaceData);
                        }
                    }
                    else
                    {
                        // A window that is not open is read, edited as a token and written back in
                        // UTF-8; an empty file is left untouched.
                        string contentJson = File.ReadAllText(item.Key);
                        if (!string.IsNullOrEmpty(contentJson))
                        {
                            var jToken = SearchAndReplaceHelper.DeserializeJSON(contentJson);
                            ReplaceWebWindow(item.Value, jToken);
                            string jsonContent = SearchAndReplaceHelper.SerializeJSON(jToken);
                            File.WriteAllText(item.Key, jsonContent, Encoding.UTF8);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one partway through the loop, stops the remaining
                // windows; files written before the failure keep their changes.
                CoreLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Nodes with IsObj set are containers and are descended into; every other node is a leaf
        /// handed to ReplaceObject. All of them edit the same token.
        /// </summary>
        private void ReplaceWebWindow(CrossRefModel CrossRefModel, JToken jToken)
        {
            foreach (var child in CrossRefModel.Children)
            {
                if (!child.ModelInfo.IsObj)
                {
                    ReplaceObject(child,jToken);
                }
                else
                {
                    ReplaceWebWindow(child, jToken);
                }
            }
        }

        private void ReplaceObject(CrossRefModel crossRefModel , JToken jToken)
        {
            // Animation, event, item and expression-table nodes use one implementation and every
            // other type uses the advanced-control one; a new instance is made per node.
            switch(crossRefModel.ModelInfo.TypeInfo.DisplayType)
            {
                case "Animations":
                case "Events":
                case "Items":
                case "ExpressionTable":
                {
                   _iWebWindowVariableReplaceBase = new WebAnimationAndEventReplaceImplement();
                   break;
                }
                default:
                {
                    _iWebWindowVariableReplaceBase = new WebAdvanceControlReplaceImplement();
                    break;
                }
            }
            _iWebWindowVariableReplaceBase.Replace(crossRefModel, jToken, ref replacedData);
        }

        /// <summary>
        /// Window nodes become map entries, and any other node extends the path with its name and
        /// is searched recursively. Example: folder "A" holding window "W" gives
        /// "&lt;base&gt;\A\W". If a path repeats, the first node is kept.
        /// </summary>
        private void GetWinPathList(CrossRefModel cross, string windowPathBase)
        {
            foreach (var item in cross.Children)
            {
                if (string.Equals(item.ModelInfo.TypeInfo.DisplayType, webWindow, StringComparison.OrdinalIgnoreCase))
                {
                    string winPath = Path.Combine(windowPathBase, item.Name).Trim();
                    if (!_webWindowPathCrossRefModelDictionaryCollection.ContainsKey(winPath))
                    {
                        _webWindowPathCrossRefModelDictionaryCollection.Add(winPath, item);
                    }
                }
                else
                {
                    string path = Path.Combine(windowPathBase, item.Name).Trim();
                    GetWinPathList(item, path);
                }
            }
        }

        /// <summary>
        /// Recurses up while the parent is a Folder, then appends names on the way back. Example:
        /// folders F1 &gt; F2 holding window W, with path "", traces to ".F1", ".F1.F2",
        /// ".F1.F2.W". The node must have a parent.
        /// </summary>
        private void GetParentFolderName(CrossRefModel cross, ref string path)
        {
            if (string.Equals(cross.Parent.ModelInfo.TypeInfo.DisplayType, folder, StringComparison.OrdinalIgnoreCase))
            {
                GetParentFolderName(cross.Parent, ref path);
            }
            path = (path + "." + cross.Name).Trim();
        }

        private List<WebReplacedDataCollection> WebReplacedDataCollections(List<WebReplacedData> replacedData)
        { 
            // The first record with a given Path and PropertyType creates a group; later records
            // with matches are added to the Data array of every group whose Path and PropertyType
            // match theirs.
            List<WebReplacedDataCollection> replacedDataCollection = new List<WebReplacedDataCollection>();
            // Example: records (P1,T,a), (P1,T,b), (P2,T,c) give two groups, P1/T with [a,b] and
            // P2/T with [c]. Path and PropertyType are compared ordinally and case-sensitively.
            foreach (var dataItem in replacedData)
            {
                if (replacedDataCollection.Any(o => string.Equals(o.Path, dataItem.Path) && string.Equals(o.PropertyType, dataItem.PropertyType)))
                {
                    foreach (var replaceCollection in replacedDataCollection)
                    {
                        if (string.Equals(replaceCollection.Path, dataItem.Path) && string.Equals(replaceCollection.PropertyType, dataItem.PropertyType))
                        {
                            replaceCollection.Data.Add(dataItem.Data);
                        }
                    }
                }
                else
                {
                    replacedDataCollection.Add(new WebReplacedDataCollection()
                    {
                        Path = dataItem.Path,
                        Data = new Newtonsoft.Json.Linq.JArray() { dataItem.Data },
                        PropertyType = dataItem.PropertyType
                    });
                }

            }
            return replacedDataCollection;
        }
        /// <summary>
        /// Replacement runs only when replaceInfo is null; for any other replaceInfo the &amp;&amp;
        /// short-circuits and false is returned without changing anything.
        /// </summary>
        public bool Replace(IList<CrossRefModel> terminals, ReplaceInfoModel replaceInfo)
        {
            return replaceInfo == null && Replace(terminals);
        }
    }
}
