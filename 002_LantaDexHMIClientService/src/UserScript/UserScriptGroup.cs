/*
 * Node of the user script tree, holding child scripts and child groups in two name-indexed
 * collections created on first access. Both collections are built with this group as their parent,
 * so items added to them point back here. AbsolutePath is built from that chain up to the root,
 * which is named after ServiceType.Script.
 */
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Helper;
using Newtonsoft.Json;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    /// 用户脚本组类
    /// </summary>
    public class UserScriptGroup
    {
        private UserScriptCollection _childUserScripts;

        public UserScriptGroup(UserScriptApplet applet)
        {
        }

        public UserScriptGroup()
        {
        }

        [ScriptVisible(ScriptVisibleLevel.Management)]
        public UserScriptCollection ChildUserScripts
        {
            get { return _childUserScripts ?? (_childUserScripts = new UserScriptCollection(this)); }
            set { _childUserScripts = value; }
        }

        private UserScriptGroupCollection _childUserScriptGroups;
        [ScriptVisible(ScriptVisibleLevel.Management)]
        public UserScriptGroupCollection ChildUserScriptGroups
        {
            get { return _childUserScriptGroups ?? (_childUserScriptGroups = new UserScriptGroupCollection(this)); }
            set { _childUserScriptGroups = value; }
        }

        public object this[string name]
        {
            get
            {
                // Child groups are checked before scripts, so a group hides a script of the same
                // name; collections not yet created are skipped rather than built.
                if (_childUserScriptGroups != null && _childUserScriptGroups[name] != null)
                    return _childUserScriptGroups[name];
                if (_childUserScripts != null && _childUserScripts[name] != null)
                    return _childUserScripts[name];

                return null;
            }
        }

        public string AbsolutePath
        {
            get
            {
                if (ParentGroup == null)
                    return ServiceType.Script.ToString();
                else
                    return ParentGroup.AbsolutePath + "." + Name;
            }
        }

        /// <summary>
        /// The parent link is left out of JSON, so after loading it comes only from the collection
        /// that adds the group.
        /// </summary>
        [JsonIgnore]
        public UserScriptGroup ParentGroup { get; set; }

        /// <summary>
        /// 脚本组名
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Management)]
        public string Name { get; set; }
    }
}
