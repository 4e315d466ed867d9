/*
 * Finds which scripts in the cross-reference map call functions of global script modules. It uses
 * that to guard module rename and removal, and to list calls to functions that a module lacks.
 * GetRefObjDic scans once per instance and caches two case-insensitive maps: one keyed by module
 * name and one keyed by "Module.Function". The other members read those caches. RemoveModuleName
 * must store the module names before the confirmation window asks GetRefObjList for rows.
 * QueryRenameModuleName must store the old and new names before RenameModuleName applies them.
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
    public class CrossRefGlobalModule : ICrossRefObjListView
    {
        /// <summary>
        /// Set by QueryRenameModuleName together with _newName and read by RenameModuleName, so the
        /// query must run before the rename.
        /// </summary>
        private string _oldName;
        private string _newName;
        /// <summary>
        /// Set by RemoveModuleName; GetRefObjList iterates it, so it must be set before the list
        /// window asks for rows.
        /// </summary>
        private string[] _moduleNames;
        /// <summary>
        /// Filled together with _refObjDictionary by GetRefObjDic, keyed by the full
        /// "Module.Function" name; GetErrorReferenceList reads it after forcing the scan.
        /// </summary>
        private Dictionary<string, List<CrossRefInfo>> _refFuncDictionary = null;

        /// <summary>
        /// Cache of module name to references; once non-null it is never recomputed, so later
        /// script edits are not seen by this instance.
        /// </summary>
        private Dictionary<string, List<CrossRefInfo>> _refObjDictionary  = null ;
        #region ICrossRefObjListView Members

        /// <summary>
        /// Builds one row per stored module name, in that order: a referenced module gets a yellow
        /// icon and its CrossRefInfos, an unreferenced one gets a gray icon and no infos.
        /// </summary>
        public ObservableCollection<VisualObject> GetRefObjList()
        {
            var VisualRefObjList = new ObservableCollection<VisualObject>();
            var dic = GetRefObjDic();
            foreach (var name in _moduleNames)
            {
                VisualObject obj;
                if (dic.ContainsKey(name))
                {
                    obj = new VisualObject
                    {
                        Content = name,
                        Terminal = true,
                        CrossRefInfos = dic[name],
                        IconPath = IconResource.ImagePathDictionary["YellowLight"]
                    };
                }
                else
                {
                    obj = new VisualObject
                    {
                        Content = name,
                        Terminal = true,
                        IconPath = IconResource.ImagePathDictionary["GrayLight"]
                    };
                }
                VisualRefObjList.Add(obj);
            }
            return VisualRefObjList;
        }

        /// <summary>
        /// Returns the cached map when present; otherwise scans every terminal and keeps only calls
        /// whose name has exactly two dot-separated parts, with the first part naming an existing
        /// global script module.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> GetRefObjDic()
        {
            if ( _refObjDictionary != null )
            return _refObjDictionary ;
            var map = CrossRefMap.Search();
            var list = map.GetTerminals();
            var dic = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
            var funcDic = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
           
            // These two lists stay index-aligned, so scriptList[i] is the text of
            // crossRefModelList[i]; terminals with blank script are skipped in both.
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

            // Inverts the matcher output to script text → calls, merging lists that share the same
            // text; every terminal whose script equals that text then receives all merged calls.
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

           var MdduleNameList = ((GlobalScriptApplet)ScadaServer.GetInstance().Project.ServerApplets["GlobalScript"])
                                .RootGroup.Modules.Cast<ScriptModule>().Select(item => item.Name).ToList() ; 


           for (var i = 0; i < scriptList.Count; i++)
           {
               if (!explicitMatchResult.ContainsKey(scriptList[i]))
                   continue; 
               var keyItems = explicitMatchResult[scriptList[i]];
               foreach (var item in keyItems)
               {
                   if (string.IsNullOrEmpty(item.Name))
                       continue;
                   // Example: "Pump.Start" splits into "Pump" and "Start" and is kept, while
                   // "Start" or "A.B.C" is skipped by the length check.
                   var split = item.Name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                   if (split.Length != 2)
                       continue;

                   if (!MdduleNameList.Contains(split[0], new RTDBCrossRef.EqualityComparerString()))
                       continue ; 
                   // The same info object goes into both maps: under the module name for the
                   // rename and remove checks, and under the full name for GetErrorReferenceList.
                   var refInfo = new CrossRefInfo(new RefScriptInfo(item) { Value = split[0] }, crossRefModelList[i]);
                   Helper.AddKeyValue(dic, split[0], refInfo);
                   Helper.AddKeyValue(funcDic, item.Name, refInfo);

               }
           }

           _refFuncDictionary = funcDic;
           _refObjDictionary = dic;
           return dic;
        }


        /// <summary>
        /// Returns true without a dialog when nothing references the old name; otherwise shows the
        /// replace window modally and returns true only if it closes with true (false or null both
        /// give false).
        /// </summary>
        public bool QueryRenameModuleName(string oldScriptModuleName, string newScriptModuleName)
        {
            _oldName = oldScriptModuleName;
            _newName = newScriptModuleName;
            var dic = GetRefObjDic();
            if (!dic.ContainsKey(oldScriptModuleName))
                return true;
            var window = new RefReplaceWindow(dic[oldScriptModuleName],
                                      oldScriptModuleName, newScriptModuleName,
                                      string.Format(Resource.ReplaceAIntoB, oldScriptModuleName, newScriptModuleName))
            {
                Owner = Application.Current.MainWindow
            };
           var theDialogResult = window.ShowDialog();
           return theDialogResult == true;  
        }

        public void RenameModuleName()
        {
            // Clearing first leaves only these three keys in the shared context data for the
            // replace step to read.
            CrossRefMapDic.Context.RecordData.Clear(); 
            CrossRefMapDic.Context.RecordData.Add("IsModuleReplace", true); 
            CrossRefMapDic.Context.RecordData.Add("oldModuleName", _oldName); 
            CrossRefMapDic.Context.RecordData.Add("newModuleName", _newName); 
            var dic = GetRefObjDic();
            if (dic.ContainsKey(_oldName))
            {
                CrossRefMap.Replace(dic[_oldName], _newName);
            }
        }

        /// <summary>
        /// Empty input, or names that are not referenced, return true with no dialog. The window
        /// receives this instance and reads rows back through GetRefObjList, which is why
        /// _moduleNames is set first.
        /// </summary>
        public bool RemoveModuleName(params string[] moduleNames)
        {
            _moduleNames = moduleNames;
            var dic = GetRefObjDic();
            if ( moduleNames.All(name => !dic.ContainsKey(name)))
                    return true ; 
            var window = new VisualObjectListWindow(this, Resource.ModuleWillbeRemovePaleaseConfirm,false)
            {
                Owner = Application.Current.MainWindow
            };
            var result = window.ShowDialog();
            return result == true;  
        }

        #endregion

       /// <summary>
       /// Returns null when the project has no modules. Otherwise it maps each "Module.Function"
       /// reference whose module exists but defines no such function to its callers' reference
       /// strings. Example: calls to "Pump.Start" when module Pump has only Stop yield the key
       /// "Pump.Start".
       /// </summary>
       public Dictionary<string, List<string>> GetErrorReferenceList()
        {
            var moduleNameDic = GetModuleNames();
            if(moduleNameDic.Count == 0)
                return null ; 
            // Called only for its side effect of filling _refFuncDictionary.
            GetRefObjDic();
            var list = _refFuncDictionary;
            return GetModuleDic( list , moduleNameDic); 
        }

        private Dictionary<string, List<string>> GetModuleDic(Dictionary<string, List<CrossRefInfo>> refDic , Dictionary<string, List<string>> moduleNameDic )
        {
            var dic = new Dictionary<string, List<string>>(); 
            // Buffer reused for every key and overwritten by TryGetTupeStr.
            var items = new string[2];
            var check = new RTDBCrossRef.EqualityComparerString();
            foreach (var refDicKey in refDic.Keys.ToList() )
            {
                if (TryGetTupeStr(refDicKey, items))
                {
                     // The module lookup ignores case through moduleNameDic's comparer, and the
                     // function lookup uses RTDBCrossRef's string comparer; the result dictionary
                     // itself uses default case-sensitive keys.
                     if ( moduleNameDic.ContainsKey(items[0])
                          && !moduleNameDic[items[0]].Contains(items[1], check )) 
                     {
                         foreach (var CrossRefInfo in refDic[refDicKey])
                         {
                             Helper.AddKeyValue(dic, refDicKey, CrossRefInfo.GetRefString());  
                         }
                     }
                }
            }
            return dic;
        }

        /// <summary>
        /// Empty parts are dropped, so "A..B" still yields A and B; any other part count leaves
        /// items untouched and returns false.
        /// </summary>
        private bool TryGetTupeStr(string key, string[] items)
        {
            var split = key.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 2)
            {
                items[0] = split[0];
                items[1] = split[1];
                return true;
            }
            return false; 
        }

        /// <summary>
        /// Function names come from each module's view model children. Add throws if two module
        /// names differ only in case.
        /// </summary>
        private Dictionary<string, List<string>> GetModuleNames()
        {
            var dic = new Dictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);
            var globalScriptApplet = ((GlobalScriptApplet)ScadaServer.GetInstance().Project.ServerApplets["GlobalScript"]);  
            foreach (ScriptModule module in globalScriptApplet.RootGroup.Modules)
            {
                dic.Add(module.Name, new List<string>());
                foreach (ScriptFunctionViewModel function in ScriptModuleViewModel.GetInstance(module).Children)
                {
                    dic[module.Name].Add(function.Name);
                }
            }
            return dic;
        }


    }
}
