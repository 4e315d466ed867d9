/*
 * Loads the user script tree from the project service, exposes it and a command object to the
 * script engine, and applies property changes that arrive by object path. Start must run first. It
 * builds the root group, creates the command object that points back to this applet, and registers
 * each global script module from the server. It then registers the group as "Script" and the
 * commands as "ScriptCmd". SetProperty finds the target script by walking the tree and sets one
 * property on it. Stop drops the tree, and Save asks the server to save over RPC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;
using DIAView.Common.Interface;
using LantaDex.HMI.ClientService.GlobalFunction;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using ProjectService = LantaDex.HMI.ClientService.Service.ProjectService;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    /// 用户脚本 applet
    /// </summary>
    public class UserScriptApplet : IServiceApplet
    {
        private readonly ProjectService _projectService = ProjectService.GetInstance();

        private UserScriptGroup _userScriptGroup;
        private UserScriptCommand _userScriptCommand;

        public void Start()
        {
            InitUserScriptGroup();
            _userScriptCommand =new UserScriptCommand(this);
            InitGlobalFunction();

            var projectService = Project.GetInstance();
            if (projectService != null)
            {
                projectService.UserProgramInterface.RegisterProgramerObject("Script", _userScriptGroup, ScriptType.Property, "UserScript", true);
                projectService.UserProgramInterface.RegisterProgramerObject("ScriptCmd", _userScriptCommand, ScriptType.Command, "UserScript", true);
            }
        }

        internal void SetProperty(string objectPath, string propertyName, object value)
        {
            try
            {
                // The incoming value must be a TransferObject<object>; any other type throws here
                // and ends in the catch below, so nothing is set.
                var newvalue = ((TransferObject<object>)value).Value;
                var target = FindUserScript(_userScriptGroup, objectPath);
                // Unknown paths are ignored without logging.
                if (target == null)
                    return;

                // These names arrive as strings and are parsed into DateTime before being set.
                if (propertyName == "StartTime" || propertyName == "EndTime")
                {
                    newvalue = DateTime.Parse((string)newvalue);
                }

                if (propertyName == "Interval")
                {
                    newvalue = Convert.ToInt32(newvalue);
                }

                // TriggerMode goes through the typed property so the enum is stored as its int.
                // Enum.ToObject accepts the numeric value, e.g. 1 becomes the member whose value
                // is 1.
                if (propertyName == "TriggerMode")
                {
                    target.TriggerMode = (TriggerMode)Enum.ToObject(typeof(TriggerMode), newvalue);
                    return;
                }
                // Every other name is set by reflection. A name with no matching public property
                // does nothing, and a value of the wrong type throws and is logged.
                target?.GetType().GetProperty(propertyName)?.SetValue(target, newvalue, null);

            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller never sees a failure.
                ProxyLogger.Error(ex);
                ProxyLogger.Warn(propertyName + " does not exist.");
            }
        }

        private UserScript FindUserScript(UserScriptGroup group, string objectPath)
        {
            // Depth-first search: scripts of this group are checked before any child group, the
            // comparison ignores case, and the first match wins, so "script.a" finds "Script.A".
            foreach (var script in group.ChildUserScripts)
            {
                if (script.AbsolutePath.Equals(objectPath, StringComparison.OrdinalIgnoreCase))
                    return script;
            }

            foreach (var groupInfo in group.ChildUserScriptGroups)
            {
                var target = FindUserScript(groupInfo, objectPath);
                if (target != null)
                    return target;
            }

            return null;
        }

        /// <summary>
        /// 初始化全局脚本函数
        /// </summary>
        private void InitGlobalFunction()
        {
            // The server returns the module group as JSON text; a null reply leaves no global
            // functions registered.
            var list = ProjectService.GetInstance().RPCInvoke(CommandName.GlobleScriptCmd.ToString(), "GetScriptModuleSerlize");
            if ( list != null)
            {
                var groupInfo = DataConvert.DeserializeJsonToObject<ScriptModuleGroup>(list.ToString());
                if (groupInfo == null) return;
                foreach (var module in groupInfo.Modules)
                {
                    RegistertoUserProgramInterface(module);
                }
            }

        }

        /// <summary>
        /// 注册全局脚本函数到全局脚本解析对象
        /// </summary>
        private void RegistertoUserProgramInterface(ScriptModule module)
        {
            // Each module is registered under its own Name in the "UserScript" group, with its
            // function dictionary as the global scripts.
            DIAView.Common.Script.ProgramObject programObject = new DIAView.Common.Script.ProgramObject()
            {
                Key=module.Name,
                Obj = module,
                IsAllowScript = true,
                IsAllowTipScript = false,
                ScriptGroup = "UserScript",
                ScriptType = ScriptType.Property,
                GlobalScripts=module.Functions.FunctionDictionary 
            };
           
            Project.GetInstance().UserProgramInterface.RegisterProgramerObject(programObject);
        }

        private void InitUserScriptGroup()
        {
            try
            {
                // Only the first object info of the first result is used as the whole tree; an
                // empty or missing reply starts an empty root group.
                var itemInfos = _projectService.GetObjects(new List<string> { "Script" }, null);

                if (itemInfos == null || itemInfos.Length == 0 || itemInfos[0].ObjectInfos == null ||
                    itemInfos[0].ObjectInfos.Length == 0)
                {
                    _userScriptGroup = new UserScriptGroup(this);
                }
                else
                {
                    _userScriptGroup = DataConvert.DeserializeJsonToObject<UserScriptGroup>(itemInfos[0].ObjectInfos[0]);
                }

                // Paths are set after the tree is built, since AbsolutePath depends on the
                // ParentGroup links that the collections assign when items are added.
                SetObjectPath(_userScriptGroup);
            }
            catch (Exception ex)
            {
                // A failure here is logged and Start carries on.
                ProxyLogger.Error(ex.Message + "," + ex.StackTrace);
            }
        }
        /// <summary>
        /// 给类赋对象路径
        /// </summary>
        /// <param name="usg"></param>
        private void SetObjectPath(UserScriptGroup usg)
        {
            if (usg.ChildUserScripts != null)
            {              
                // Each script's ObjectPath is set to its AbsolutePath and the script is marked as
                // initialised; child groups are then handled the same way, recursively.
                foreach (UserScript script in usg.ChildUserScripts)
                {                   
                    script.ObjectPath = script.AbsolutePath;
                    script.IsInited = true;
                }
            }
            if (usg.ChildUserScriptGroups != null&&usg.ChildUserScriptGroups.Count>0)
            {
                foreach (UserScriptGroup group in usg.ChildUserScriptGroups)
                {
                    SetObjectPath(group);
                }
            }         
        }

        private void InitChildUserScripts()
        {
            var itemInfos = _projectService.GetObjects(new List<string> { "Script[\\.\\w]*" }, null);
            if (itemInfos != null)
            {
                var timerScriptInfo = itemInfos.ToList().Find(w => w.TypeName == "TimerScript");

                if (timerScriptInfo != null)
                {
                    foreach (var item in timerScriptInfo.ObjectInfos)
                    {
                        TimerScript timerScript = DataConvert.DeserializeJsonToObject<TimerScript>(item);
                        timerScript.IsInited = true;
                        _userScriptGroup.ChildUserScripts.Add(timerScript);
                    }
                }

                var eventScriptInfo = itemInfos.ToList().Find(w => w.TypeName == "EventScript");
                if (eventScriptInfo != null)
                {
                    foreach (var item in eventScriptInfo.ObjectInfos)
                    {
                        EventScript eventScript = DataConvert.DeserializeJsonToObject<EventScript>(item);
                        eventScript.IsInited = true;
                        _userScriptGroup.ChildUserScripts.Add(eventScript);
                    }
                }
            }
        }

        public void Stop()
        {
            if (_userScriptGroup != null)
            {
                _userScriptGroup = null;
            }
        }


        public bool Save()
        {
            try
            {
                // Any exception from the RPC call gives false; otherwise true is returned without
                // inspecting the reply.
                ProjectService.GetInstance().RPCInvoke(CommandName.ScriptCmd.ToString(), "Save");
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
