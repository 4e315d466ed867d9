/*
 * Builds a browsable tree that shows which global script functions are referenced. GetRefObj gets
 * reference lists keyed by "Module.Function" from CrossRefGlobalScript and walks the GlobalScript
 * applet's modules and functions, making root, module and function nodes. A function node with an
 * entry in that dictionary gets its references and a yellow light icon; the others get a gray
 * light. CreateVisualObjectWindow wraps this view in a VisualObjectWindow owned by the main
 * window, with filters for used, unused and all methods.
 */
using SCADA.RTDB.Model.GlobalScript;
using SCADA.RTDB.Framework;
using System.Windows;
using System.Collections.Generic;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.CrossReferenceView.View;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class GlobalScriptRefView : ICrossRefObjView
    {
        #region ICrossRefObjView Members

        /// <summary>
        /// Collects the current references and turns them into the tree; the result is null when no
        /// global script applet is available.
        /// </summary>
        public VisualObject GetRefObj()
        {
            var obj = new GlobalScript.ViewModel.CrossRefGlobalScript().GetRefObjDic();
            return GetVisualObj(obj);

        }

        /// <summary>
        /// Reference lists are looked up by the key "ModuleName.FunctionName". Module and root
        /// nodes carry no references of their own.
        /// </summary>
        private VisualObject GetVisualObj(Dictionary<string, List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> dic)
        {
            ScriptModuleGroup modules = null;
            Project Project = ScadaServer.GetInstance(true).Project;

            if (Project.ServerApplets.ContainsKey("GlobalScript"))
            {
                var applet = Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;
                if (applet != null)
                {
                    modules = applet.RootGroup;
                }
            }

            // Without the applet, or when its root group is null, no tree is built.
            if (modules == null) return null;

            var rootFolderModel = new VisualObject
            {
                Content = Resources.Resource.GlobleScript,
                Expand = true,
                IconPath = IconResource.ImagePathDictionary["GlobalScript"]


            };

            // Modules and their functions are added in the order the collections enumerate them.
            foreach (ScriptModule module in modules.Modules)
            {
                var moduleContainer = new VisualObject
                {
                    Content = module.Name,
                    Parent = rootFolderModel,
                    IconPath = IconResource.ImagePathDictionary["Module"]
                };

                foreach (ScriptFunction function in module.Functions)
                {
                    var model = new VisualObject
                    {
                        Content = function.Name,
                        Parent = moduleContainer,
                        Terminal = true

                    };
                    // For example, module "Pump" with function "Start" is looked up as
                    // "Pump.Start".
                    string keyName = module.Name + "." + function.Name;
                    if (dic.ContainsKey(keyName))
                    {
                        model.CrossRefInfos = dic[keyName];
                        // A yellow light marks a function that has references; a gray light marks
                        // one with none.
                        model.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                    }
                    else
                    {
                        model.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                    }
                    moduleContainer.Children.Add(model);
                }
                // Each module node is attached to the root only after all its function children
                // are filled.
                rootFolderModel.Children.Add(moduleContainer);
            }

            return rootFolderModel;
        }

        public static Window CreateVisualObjectWindow()
        {
            var crossRefModel = new GlobalScriptRefView();
            var vWindow =  new VisualObjectWindow(crossRefModel, null)
            {
                Owner = Application.Current.MainWindow,
                Title = Resources.Resource.GlobleScriptReferencedBrowser,
                
            };
            // Filter labels are given in the order used, unused, all.
            vWindow.ChangeFilterItems(new List<string>() { Resources.Resource.UsedMethods, Resources.Resource.NoUsedMerhods, Resources.Resource.AllMethods });
            return vWindow;
        }
        #endregion
    }
}
