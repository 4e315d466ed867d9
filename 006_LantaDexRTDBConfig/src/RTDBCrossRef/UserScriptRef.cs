/*
 * Gives the cross-reference system access to the project's scripts: event user scripts, timer user
 * scripts and global script modules. Search and SearchVariable build the same tree: a "UserScript"
 * root holding the event and timer group results, followed by a "GlobalScript" node with one child
 * per module. They differ only in which search method they call on each view model. Both Replace
 * overloads walk the children of the first node passed in, send "EventScript" and "TimeScript"
 * children to the matching user-script group view model, and try every other child's entries
 * against each global script module. Afterwards each applet that reported a change is saved once.
 */
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;
using SCADA.RTDB.Model.UserScript;
using System.Collections.Generic;
using LantaDex.RTDB.Config.UserScripts.ViewModel;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class UserScriptRef : ProjectNodeMap
    {
        #region Override Methods

        #region Variable

        /// <summary>
        /// Used both as the root node's key and as its TypeInfo key.
        /// </summary>
        private readonly string _userScriptStr = "UserScript";
        #endregion

        /// <summary>
        /// Each sub-search returns null when it finds nothing, and only non-null results are
        /// attached, so empty script groups leave no node.
        /// </summary>
        public override CrossRefModel Search()
        {
            var userScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["UserScript"] as UserScriptApplet;
            // Without a "UserScript" applet in the server project there is nothing to search and
            // null is returned at once.
            if (userScriptApplet == null) return null;

            CrossRefModel crossRefModel = new CrossRefModel(this._userScriptStr)
            {
                ModelInfo = new ModelInfo
                {
                    TypeInfo = new TypeInfo(this._userScriptStr) { DisplayName = Resource.UserScript },
                },
            };

            // Event and timer groups both hang off the same RootGroup; GetInstance with false
            // looks up their view models for that group.
            var eventScript = EventUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).Search();
            if (eventScript != null)
            {
                crossRefModel.Children.Add(eventScript);
            }

            var timerScript = TimerUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).Search();
            if (timerScript != null)
            {
                crossRefModel.Children.Add(timerScript);
            }

            // The global scripts live in a separate "GlobalScript" applet, looked up after the
            // user-script results have been collected.
            var globalScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;

            if (globalScriptApplet == null)
            {
                return null;
            }

            // The global script node is built from the _GlobalScript field; field initializers run
            // before any method, so declaring it at the end of the class does not matter.
            CrossRefModel globalScriptModel = new CrossRefModel(this._GlobalScript)
            {
                ModelInfo = new ModelInfo
                {
                    TypeInfo = new TypeInfo(this._GlobalScript) { DisplayName = Resource.GlobleScript },
                },
            };

            // Modules are visited in RootGroup.Modules order, and modules with no matches are left
            // out.
            foreach (ScriptModule module in globalScriptApplet.RootGroup.Modules)
            {
                var moduleModel = ScriptModuleViewModel.GetInstance(module, false).Search();
                if (moduleModel != null)
                {
                    globalScriptModel.Children.Add(moduleModel);
                }
            }
            crossRefModel.Children.Add(globalScriptModel);

            return crossRefModel.Children.Count == 0 ? null : crossRefModel;
        }

        #region refactor

        /// <summary>
        /// nodes must hold at least one element, because only nodes[0] is read; its children are
        /// expected to follow the layout that Search produces.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes)
        {
            var userScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["UserScript"] as UserScriptApplet;
            var globalScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;
            // Both applets are fetched before the loop; a missing user-script applet stops the
            // whole replace, while a missing global applet only skips the global branch.
            if (userScriptApplet == null) return false;

            bool userScriptsChanged = false;
            bool globalScriptsChanged = false;
            // Any child that is neither "EventScript" nor "TimeScript" is treated as the global
            // script node.
            foreach (var child in nodes[0].Children)
            {
                if (child.Name == "EventScript")
                {
                    // The group view model applies the replacement and reports whether anything
                    // changed; a true result marks the user-script applet for saving.
                    bool isSuccess = EventUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).Replace(child);
                    if (isSuccess)
                    {
                        userScriptsChanged = true;
                    }

                }
                else if (child.Name == "TimeScript")
                {
                    bool isSuccess = TimerUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).Replace(child);
                    if (isSuccess)
                    {
                        userScriptsChanged = true;
                    }
                }
                else
                {
                    // globalScriptsChanged is set only inside this check, so the global applet is never
                    // saved while null.
                    if (globalScriptApplet != null)
                    {
                        // Every grandchild is offered to every module, leaving each module's
                        // Replace to decide whether the entry is its own; a single success
                        // anywhere marks the global applet as changed.
                        foreach (var grandChild in child.Children)
                        {
                            foreach (ScriptModule module in globalScriptApplet.RootGroup.Modules)
                            {
                                bool isSuccess = ScriptModuleViewModel.GetInstance(module, false).Replace(grandChild);
                                if (isSuccess)
                                {
                                    globalScriptsChanged = true;
                                }
                            }
                        }
                        
                    }
                }

            }
            // Saving is deferred until the whole tree has been processed, so each applet is saved
            // at most once per call, and only when it changed.
            if (userScriptsChanged || globalScriptsChanged)
            {
                if (userScriptsChanged == true)
                {
                    userScriptApplet.OnSave();
                }
                if (globalScriptsChanged == true)
                {
                    globalScriptApplet.OnSave();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same flow as the single-argument Replace, with replaceInfo passed to each view model's
        /// Replace; it has the same requirement on nodes[0] and the same save rules.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            var userScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["UserScript"] as UserScriptApplet;
            var globalScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;
            if (userScriptApplet == null) return false;

            bool userScriptsChanged = false;
            bool globalScriptsChanged = false;
            foreach (var child in nodes[0].Children)
            {
                if (child.Name == "EventScript")
                {
                    bool isSuccess = EventUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).Replace(child, replaceInfo);
                    if (isSuccess)
                    {
                        userScriptsChanged = true;
                    }
                }
                else if (child.Name == "TimeScript")
                {
                    bool isSuccess = TimerUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).Replace(child, replaceInfo);
                    if (isSuccess)
                    {
                        userScriptsChanged = true;
                    }
                }
                else
                {
                    // The global branch runs only when the "GlobalScript" applet exists, so
                    // globalScriptsChanged stays false otherwise.
                    if (globalScriptApplet != null)
                    {
                        foreach (var grandChild in child.Children)
                        {
                            foreach (ScriptModule module in globalScriptApplet.RootGroup.Modules)
                            {
                                bool isSuccess = ScriptModuleViewModel.GetInstance(module, false).Replace(grandChild, replaceInfo);
                                if (isSuccess)
                                {
                                    globalScriptsChanged = true;
                                }
                            }
                        }
                    }
                }

            }
            // The method returns true when either applet changed, after saving only the applets
            // that did.
            if (userScriptsChanged || globalScriptsChanged)
            {
                if (userScriptsChanged == true)
                {
                    userScriptApplet.OnSave();
                }
                if (globalScriptsChanged == true)
                {
                    globalScriptApplet.OnSave();
                }
                return true;
            }
            return false;
        }

        #endregion
    #endregion

        /// <summary>
        /// Builds the same tree as Search but calls SearchVariable on each view model, so it
        /// collects variable references only.
        /// </summary>
        public override CrossRefModel SearchVariable()
        {
            var userScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["UserScript"] as UserScriptApplet;
            if (userScriptApplet == null) return null;

            CrossRefModel crossRefModel = new CrossRefModel(this._userScriptStr)
            {
                ModelInfo = new ModelInfo
                {
                    TypeInfo = new TypeInfo(this._userScriptStr) { DisplayName = Resource.UserScript },
                },
            };

            var eventScript = EventUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).SearchVariable();
            if (eventScript != null)
            {
                crossRefModel.Children.Add(eventScript);
            }

            var timerScript = TimerUserScriptGroupViewModel.GetInstance(userScriptApplet.RootGroup, false).SearchVariable();
            if (timerScript != null)
            {
                crossRefModel.Children.Add(timerScript);
            }

            var globalScriptApplet = ScadaServer.GetInstance(true)
                .Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;

            if (globalScriptApplet == null)
            {
                return null;
            }
            CrossRefModel globalScriptModel = new CrossRefModel(this._GlobalScript)
            {
                ModelInfo = new ModelInfo
                {
                    TypeInfo = new TypeInfo(this._GlobalScript) { DisplayName = Resource.GlobleScript },
                },
            };
            foreach (ScriptModule module in globalScriptApplet.RootGroup.Modules)
            {
                var moduleModel = ScriptModuleViewModel.GetInstance(module, false).SearchVariable();
                if (moduleModel != null)
                {
                    globalScriptModel.Children.Add(moduleModel);
                }
            }
            crossRefModel.Children.Add(globalScriptModel);

            return crossRefModel.Children.Count == 0 ? null : crossRefModel;
        }
        /// <summary>
        /// Key and TypeInfo key of the global script node built by Search and SearchVariable.
        /// </summary>
        private readonly string _GlobalScript = "GlobalScript";
    }
}
