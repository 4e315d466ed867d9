/*
 * Tree folder node for user scripts, built from the current project's server applets. The
 * constructor makes sure a "UserScript" applet exists, then adds event and timer script group
 * nodes over its root group. It adds a script module group node only when a "GlobalScript" applet
 * is already present. Dispose tears these children down, keeping a separate reference to the
 * module group so that group can be disposed first.
 */
using DiaView.MainFrame.Interface;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.UserScript;

using SCADA.RTDB.Model.GlobalScript;
using DVStudio.Resources;

namespace DVStudio.ViewModel {
    /// <summary>
    /// 用户代码文件夹节点
    /// </summary>
    public class UserScriptNode : NodeBase {
        public UserScriptNode(ITreeNode parent) {
            _caption = Resource.UserScriptNodeCaption;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resource.UserScript);
            Parent = parent;
            UserScriptGroup _rootgroup = null;
            ProjectManager manager = ProjectManager.CreateInstance();
            if (!manager.CurrentProject.ServerApplets.ContainsKey("UserScript")) {
                manager.CurrentProject.AddApplet("UserScript", "", false, false, false);
            }
            var applet = (manager.CurrentProject.ServerApplets["UserScript"]) as UserScriptApplet;
            _rootgroup = applet.RootGroup;
            Children.Add(new EventUserScriptGroupNode(_rootgroup, this, true) { IsDeletable = false });
            Children.Add(new TimerUserScriptGroupNode(_rootgroup, this, true) { IsDeletable = false });
            // Unlike "UserScript", a missing "GlobalScript" applet is not created, so the module
            // node is left out and the field stays null.
            if (manager.CurrentProject.ServerApplets.ContainsKey("GlobalScript")) {
                GlobalScriptApplet globalScriptApplet = (manager.CurrentProject.ServerApplets["GlobalScript"]) as GlobalScriptApplet;
                if (globalScriptApplet != null) {
                    scriptModuleGroupNode = new ScriptModuleGroupNode(globalScriptApplet.RootGroup, this) { IsDeletable = false };
                    Children.Add(scriptModuleGroupNode);
                }
            }

        }

        private ScriptModuleGroupNode scriptModuleGroupNode;

        public override void Dispose() {
            if (scriptModuleGroupNode != null) {
                scriptModuleGroupNode.Dispose();
                scriptModuleGroupNode = null;
            }
            // Each event or timer group is flagged IsCloseProject before its own Dispose runs;
            // children that are neither type are left alone by this loop.
            foreach (ITreeNode childNode in Children) {
                EventUserScriptGroupNode tempEventGroupNode = childNode as EventUserScriptGroupNode;
                if (tempEventGroupNode != null) {
                    tempEventGroupNode.IsCloseProject = true;
                    tempEventGroupNode.Dispose();
                } else {
                    TimerUserScriptGroupNode tempTimerGroupNode = childNode as TimerUserScriptGroupNode;
                    if (tempTimerGroupNode != null) {
                        tempTimerGroupNode.IsCloseProject = true;
                        tempTimerGroupNode.Dispose();
                    }
                }
            }
        }


    }
}
