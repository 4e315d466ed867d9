/*
 * Carries cross-reference replacements into the global script applet. It finds the "GlobalScript"
 * applet, offers each child of the first cross-reference node to every script module of the root
 * group through that module's view model, and saves the applet once if any module reports a
 * change. Both Replace overloads follow the same path; the second also passes replaceInfo on.
 * Search returns null and SearchVariable delegates to it, so this type contributes no search tree.
 */
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using DIAView.Common.Helpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;
using System;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class GlobalScriptRef : ProjectNodeMap
    {
        /// <summary>
        /// Key of the applet in Project.ServerApplets, checked with ContainsKey before the indexer
        /// is used.
        /// </summary>
        readonly string _GlobalScript = "GlobalScript";

        public override CrossRefModel Search()
        {
            return null;
        }


        public override bool Replace(IList<CrossRefModel> nodes)
        {
            Project Project = ScadaServer.GetInstance(true).Project;

            if (!Project.ServerApplets.ContainsKey(_GlobalScript))
            {
                return false;
            }

            GlobalScriptApplet applet = Project.ServerApplets[_GlobalScript] as GlobalScriptApplet;

            // The key can exist with a value of another type, which the as cast turns into null.
            if (applet == null)
            {
                return false;
            }

            bool hasReplace = false;

            // Every child node is offered to every module, so 3 children and 4 modules give 12
            // Replace calls. A module that matched is still tried for the later children.
            foreach (CrossRefModel node in nodes[0].Children)
            {
                foreach (ScriptModule module in applet.RootGroup.Modules)
                {
                    bool isReplace = ScriptModuleViewModel.GetInstance(module, false)
                                                            .Replace(node);
                    if (isReplace)
                    {
                        hasReplace = true;

                    }

                }
            }
            // Saves once after both loops. The result tells the caller whether any module changed;
            // false means nothing was saved.
            if (hasReplace)
            {
                applet.OnSave();
                return true;
            }

            return false;
        }


        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            Project Project = ScadaServer.GetInstance(true).Project;

            if (!Project.ServerApplets.ContainsKey(_GlobalScript))
            {
                return false;
            }

            GlobalScriptApplet applet = Project.ServerApplets[_GlobalScript] as GlobalScriptApplet;

            if (applet == null)
            {
                return false;
            }

            bool hasReplace = false;

            // Same nested loop as the overload above, with replaceInfo handed to each module.
            foreach (CrossRefModel node in nodes[0].Children)
            {
                foreach (ScriptModule module in applet.RootGroup.Modules)
                {
                    bool isReplace = ScriptModuleViewModel.GetInstance(module, false)
                                                            .Replace(node, replaceInfo);
                    if (isReplace)
                    {
                        hasReplace = true;

                    }

                }
            }
            if (hasReplace)
            {
                applet.OnSave();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Delegates to Search, so it also returns null.
        /// </summary>
        public override CrossRefModel SearchVariable()
        {
            return Search();
        }
    }
}
