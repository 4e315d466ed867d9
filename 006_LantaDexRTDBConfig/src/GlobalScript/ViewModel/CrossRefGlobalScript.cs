/*
 * Finds which scripts call specific global script functions, and warns before a function is
 * renamed, has its parameter count changed, or is removed. GetRefObjDic rescans the
 * cross-reference map on every call and keys results by "Module.Function". It also resolves
 * unqualified calls made inside a module's own functions. CheckIfScriptDefined lets callers ignore
 * a lone hit that is the function's own declaration line. The static entry points build an
 * instance, query it and open a modal window; the removal path gives the window an instance whose
 * row list it fills itself.
 */
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers.GlobalScriptHelpers;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ScriptEngine;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    public class CrossRefGlobalScript : ICrossRefObjListView
    {
        /// <summary>
        /// Rows returned by GetRefObjList; they are null with the parameterless constructor, so
        /// such an instance only serves GetRefObjDic.
        /// </summary>
        private ObservableCollection<VisualObject> _refObjList;
        #region 构造函数
        public CrossRefGlobalScript()
        {
        }

        /// <summary>
        /// Keeps the caller's collection itself, so rows the caller adds afterwards are what
        /// GetRefObjList returns.
        /// </summary>
        public CrossRefGlobalScript(ObservableCollection<VisualObject> refObjectList)
        {
            _refObjList = refObjectList;
        }
        #endregion

        #region ICrossRefObjListView Members

        public ObservableCollection<VisualObject> GetRefObjList()
        {
            return _refObjList;
        }

        /// <summary>
        /// Not cached: each call searches the map and runs the matcher again.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> GetRefObjDic()
        {
            var map = CrossRefMap.Search();
            var list = map.GetTerminals();
             var dic = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
           
            // Index-aligned as in the module scan: scriptList[i] is the non-blank text of
            // crossRefModelList[i].
            var scriptList = new List<string>();
            var crossRefModelList = new List<CrossRefModel>();

            foreach (var model in list)
            {
                var script = model.GetScriptOrExpression();
                if (string.IsNullOrWhiteSpace(script))
                    continue;
                crossRefModelList.Add(model);
                scriptList.Add(script);
            }

            RefrenceFucExc refrenceFucExc = new ScriptEngine.RefrenceFucExc();
            Dictionary<List<FunctionInfo>, string> arguments;
            refrenceFucExc.MatchRegObjectEx(scriptList, out arguments);

            // Inverted to script text → calls, with the lists for identical text merged.
            var explicitMatchResult = new Dictionary<string, List<FunctionInfo>>();
            foreach (var kv in arguments)
            {
                if (explicitMatchResult.ContainsKey(kv.Value))
                {
                    explicitMatchResult[kv.Value].AddRange(kv.Key);
                }
                else
                {
                    explicitMatchResult.Add(kv.Value, kv.Key);
                }
            }

            var globalScriptDictionary = GetGlobalScriptDictionary(); 

            // An exception stops the scan and is shown in a message box with its stack trace; the
            // references gathered so far are still returned.
            try
            {
                for (var i = 0; i < scriptList.Count; i++)
                {
                    if (!explicitMatchResult.ContainsKey(scriptList[i]))
                        continue;
                    var keyItems = explicitMatchResult[scriptList[i]];
                    foreach (var item in keyItems)
                    {
                        if (string.IsNullOrEmpty(item.Name))
                            continue;
                        // A fully qualified call matches a defined function directly, ignoring
                        // case.
                        if (globalScriptDictionary.ContainsKey(item.Name))
                        {
                            var refInfo = new CrossRefInfo(new RefScriptInfo(item), crossRefModelList[i]);
                            Helper.AddKeyValue(dic, item.Name, refInfo);
                        }
                        else
                        {
                            // When the terminal's parent is typed "ScriptFuction", an unqualified
                            // call is resolved against that function's module, which is the
                            // terminal's grandparent. Example: "Start" inside a function of module
                            // Pump becomes the key "Pump.Start" if that function exists.
                            if (crossRefModelList[i].Parent.ModelInfo.TypeInfo.DisplayType == "ScriptFuction")
                            {
                                if (item.Name.Contains("."))
                                    continue;
                                var moduleName = crossRefModelList[i].Parent.Parent.Name;
                                if (globalScriptDictionary.ContainsKey(moduleName + "." + item.Name))
                                {
                                    var refInfo = new CrossRefInfo(new RefScriptInfo(item), crossRefModelList[i]);
                                    Helper.AddKeyValue(dic, moduleName + "." + item.Name, refInfo);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex )
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);                
            }
            return dic;
        }

        /// <summary>
        /// Maps "Module.Function" to function content, ignoring case; Add throws on keys that
        /// differ only in case. It runs before the try, so such a throw is not caught by
        /// GetRefObjDic's handler.
        /// </summary>
        private Dictionary<string, string> GetGlobalScriptDictionary()
        {
            var dic = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            var globalScriptApplet = ((GlobalScriptApplet)ScadaServer.GetInstance().Project.ServerApplets["GlobalScript"]);  
            foreach (ScriptModule module in globalScriptApplet.RootGroup.Modules)
            {
                foreach (ScriptFunction function in module.Functions)
                {
                    dic.Add(module.Name + "." + function.Name, function.Content);
                }
            }
            return dic;
        }
        #endregion

        #region 对函数\模块重命名\删除前都应判断一下是否是Script模块的函数它是定义处，不是使用处
        /// <summary>
        /// Returns true when the function has no references, or when its single reference lies
        /// inside that same function of that module on a line containing "function " or "sub " in
        /// any case, i.e. its declaration. Any other use returns false.
        /// </summary>
        internal static bool CheckIfScriptDefined(Dictionary<string, List<CrossRefInfo>> dic, string moduleName,
                                                           string name)
        {
            var key = moduleName + "." + name;
            if (!dic.ContainsKey(key)) return true;
            if (dic[key].Count == 1 && dic[key][0].Terminal.Parent.Name == name &&
                dic[key][0].Terminal.Parent.Parent.Name == moduleName)
            {
                var info = dic[key][0].ScriptInfo as RefScriptInfo;
                if (info != null && (info.FunctionInfo.CurrentLineContent.ToUpperInvariant().Contains("Function ".ToUpperInvariant())
                    || info.FunctionInfo.CurrentLineContent.ToUpperInvariant().Contains("Sub ".ToUpperInvariant())))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Drops the whole entry when its first reference lies inside the function itself, however
        /// many other references follow.
        /// </summary>
        internal static void RemoveSelf(Dictionary<string, List<CrossRefInfo>> dic, string moduleName, string name)
        {
            var key = moduleName + "." + name;
            if (!dic.ContainsKey(key)) return;
            if (dic[key][0].Terminal.Parent.Name == name && dic[key][0].Terminal.Parent.Parent.Name == moduleName)
            {
                dic.Remove(key);
            }
        }
        #endregion

        #region 重命名或删除前的警告

        /// <summary>
        /// Returns true at once when neither the name nor the parameter count changed, or when the
        /// only hit is the declaration. Otherwise it shows the replace window and returns whether
        /// that window closed with true.
        /// </summary>
        public static bool RenameFunctionName(string oldName, string newName, string moduleName, bool isNameChanged, bool isParasCountChanged)
        {
            if (!isNameChanged && !isParasCountChanged)
            {
                return true;
            }
            var key = moduleName + "." + oldName;
            var crossRef = new CrossRefGlobalScript();
            var dic = crossRef.GetRefObjDic();
            if (CheckIfScriptDefined(dic, moduleName, oldName))
            {
                return true;
            }
            if (dic.ContainsKey(key))
            {
                // Appending to a null string yields just the appended text, so message holds the
                // rename line, the parameter line, or both joined by a newline.
                string message = null;
                if (isNameChanged)
                {
                    message += string.Format(Resource.ReplaceAIntoB, moduleName + "." + oldName, moduleName + "." + newName);
                }
                if (isParasCountChanged)
                {
                    if (message != null)
                    {
                        message += Environment.NewLine;
                    }
                    message += Resource.Numberofparameterschanged;
                }
                // The context data is reset so the replace step sees only the function-rename
                // keys.
                CrossRefMapDic.Context.RecordData.Clear(); 
                CrossRefMapDic.Context.RecordData.Add("FunctionNameReplace", true );
                CrossRefMapDic.Context.RecordData.Add("oldFunctionName", moduleName + "."+ oldName); 
                // Passes null as the new name when only the parameter count changed.
                var window = new RefReplaceWindow(dic[key],
                                                  moduleName + "." + oldName, isNameChanged ? moduleName + "." + newName : null, message)
                {
                    Owner = Application.Current.MainWindow
                };
                var theDialogResult = window.ShowDialog();
                return theDialogResult == true;

            }
            return true;
        }

        /// <summary>
        /// Returns true without a dialog when every name, or an empty collection, has no use beyond
        /// its declaration. Otherwise it fills one row per name into the collection that the window
        /// reads back through crossRef.GetRefObjList: yellow with references when the name is used
        /// elsewhere, gray otherwise.
        /// </summary>
        public static bool RemoveFunctionName(ICollection<string> names, string moduleName)
        {
            var visualRefObjList = new ObservableCollection<VisualObject>();
            var crossRef = new CrossRefGlobalScript(visualRefObjList);
            var dic = crossRef.GetRefObjDic();
            if (names.All(s => CheckIfScriptDefined(dic, moduleName, s)))
            {
                return true;
            }
            foreach (var name in names)
            {
                var key = moduleName + "." + name;
                var obj = new VisualObject
                {
                    Content = name,
                    Terminal = true,
                    ParentObjPath = moduleName
                };
                // Re-checked per name, so a function whose only hit is its own declaration shows
                // gray.
                if (dic.ContainsKey(key) && !CheckIfScriptDefined(dic, moduleName, name))
                {
                    obj.CrossRefInfos = dic[key];
                    obj.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                }
                else
                {
                    obj.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                }
                visualRefObjList.Add(obj);
            }
            var window = new VisualObjectListWindow( crossRef, Resource.FunctionWillbeRemovePleaseConfirm,false  )
            {
                Owner = Application.Current.MainWindow
            };
            var result = window.ShowDialog();
            return result == true;
        }

        #endregion
    }
}
