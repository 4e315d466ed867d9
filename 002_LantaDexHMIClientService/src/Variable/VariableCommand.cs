/*
 * Exposes variable operations to scripts: reading and writing values, batch writes, resolving
 * dotted paths through the group tree, and fetching and counting the variables of an extended
 * domain. Reads and writes are handed to the VariableApplet given at construction. The domain
 * calls go through ProjectService.RPCInvoke with the VarCmd command name. GetExtendedDomainVars
 * also patches the local tree: each fetched variable replaces the object with the same ObjectPath
 * in its proxy and in the proxy's parent group.
 */
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectService = LantaDex.HMI.ClientService.Service.ProjectService;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// 变量命令
    /// </summary>
    public class VariableCommand
    {
        /// <summary>
        /// The applet whose tree and value methods back every call here.
        /// </summary>
        private readonly VariableApplet _applet;
        internal VariableCommand(VariableApplet applet)
        {
            _applet = applet;
        }
        /// <summary>
        /// 获取变量值
        /// </summary>
        /// <param name="variablePath"></param>
        /// <param name="errorValue"></param>
        /// <returns></returns>
        [ScriptVisibleAttribute]
        public Object GetVariableValue(string variablePath, object errorValue)
        {
            // The path is passed to the data center's subscriptions on each call, before the
            // lookup and even when the lookup then fails.
            DataCenter.GetInstance().AddSubscribe(variablePath);
            var variable = _applet.GetVariable(variablePath);
            if (variable == null)
            {
                // A missing variable yields the caller's fallback rather than null or an
                // exception.
                return errorValue;
            }
            else
            {
                return variable.Value;
            }
        }
        /// <summary>
        /// 设置变量值
        /// </summary>
        /// <param name="variablePath"></param>
        /// <param name="value"></param>
        [ScriptVisibleAttribute]
        public bool SetVariableValue(string variablePath, object value)
        {
            return _applet.SetVariableValue(variablePath, value);
        }

        /// <summary>
        /// 批量设置变量值
        /// </summary>
        /// <param name="varPaths">变量路径数组</param>
        /// <param name="values">值数组</param>
        /// <param name="autoRefresh"></param>
        [ScriptVisibleAttribute]
        public void BatchSetVariableValues(object[] varPaths, object[] values, bool autoRefresh)
        {
            _applet.BatchSetVariableValues(varPaths, values, autoRefresh);
        }

        /// <summary>
        /// 获取分组变量列表
        /// </summary>
        /// <param name="extendeddomain"></param>
        /// <returns></returns>
        [ScriptVisibleAttribute]
        public List<VariableBase> GetExtendedDomainVars(string extendeddomain, int vartype)
        {
            // Gives null when the reply is not a TransferItem array, which includes a null reply.
            TransferItem[] itemlist = ProjectService.GetInstance().RPCInvoke(CommandName.VarCmd.ToString() , "GetExtendedDomainVars", extendeddomain, vartype) as TransferItem[];
            if (itemlist!=null)
            {
                return itemlist.Select(ti =>
                {
                    VariableBase variable;
                    // Only ObjectInfos[0] is read, and any TypeName other than the two named ones
                    // is treated as a text variable.
                    switch (ti.TypeName)
                    {
                        case "AnalogVariable":
                            var sav = ti.ObjectInfos[0].DeserializeJsonToObject<SerializableAnalogVariable>();
                            variable = sav?.MapExistVariable();
                            break;
                        case "DigitalVariable":
                            var sdav = ti.ObjectInfos[0].DeserializeJsonToObject<SerializableDigitalVariable>();
                            variable = sdav?.MapExistVariable();
                            break;
                        default:
                            var stav = ti.ObjectInfos[0].DeserializeJsonToObject<SerializableTextVariable>();
                            variable = stav?.MapExistVariable();
                            break;
                    }
                    // A null element stands in for each item that fails to map or whose path is
                    // not in VariableMaps, so the list keeps one entry per TransferItem.
                    if (variable == null || string.IsNullOrEmpty(variable.ObjectPath))
                    { return null; }

                    if (!Project.GetInstance().VariableApplet.VariableMaps.ContainsKey(variable.ObjectPath))
                    { return null; }

                    VariableProxy variableProxy = Project.GetInstance().VariableApplet.VariableMaps[variable.ObjectPath];

                    // Looked up by ObjectPath before the proxy is repointed, so the previous
                    // object can still be found and swapped out.
                    VariableBase oldVariable = variableProxy.ParentGroup.ChildVariables.Find(v => v.ObjectPath == variable.ObjectPath);
                    variableProxy.DataType = vartype;
                    variableProxy.Variable = variable;
                    variable.ParentGroup = variableProxy.ParentGroup;
                    variable.SVariable = Project.GetInstance().VariableApplet;
                    if (oldVariable!=null)
                    {
                        // Removing first matters: ChildVariables.Add skips a name that is already
                        // indexed, so a new object with the old one's name would otherwise not be
                        // added.
                        variableProxy.ParentGroup.ChildVariables.Remove(oldVariable);
                    }
                    variableProxy.ParentGroup.ChildVariables.Add(variable);
                    return variable;
                }).ToList();
            }
            return null;
        }
        /// <summary>
        /// 获取分组变量数量
        /// </summary>
        /// <param name="extendeddomain"></param>
        /// <returns></returns>
        [ScriptVisibleAttribute]
        public int GetExtendedDomainCount(string extendeddomain, int vartype)
        {
            // The count comes from the server for the same domain and type arguments; nothing is
            // counted locally.
            return ProjectService.GetInstance().RPCInvoke(CommandName.VarCmd.ToString(), "GetExtendedDomainCount", extendeddomain, vartype).ObjToInt();
        }
        /// <summary>
        /// 获取变量
        /// 根据变量路径获取变量
        /// 变量路径：为绝对路径
        /// </summary>
        /// <param name="path">变量路径</param>
        /// <returns></returns>
        [ScriptVisibleAttribute]
        public IVariable GetVariable(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // The first segment is skipped and not compared with the root's name. For example,
            // "Root.Line1.Temp" walks to group "Line1" under RootGroup and returns its variable
            // "Temp".
            var names = path.Split(new char[] { '.' }).ToArray();
            // A single segment, such as "Root", names no variable and gives null.
            if (names.Length <= 1)
            {
                return null;
            }
            else if (names.Length <= 2)
            {
                // Two segments, such as "Root.Temp", look in the root group's own variables.
                return _applet.RootGroup.ChildVariables[names[1]];
            }
            VariableGroup group = _applet.RootGroup;
            for (var i = 1; i < names.Length - 1; i++)
            {
                // Any missing group along the way returns null. Lookups here are case-insensitive.
                if (group.ChildGroups[names[i]] != null)
                {
                    group = group.ChildGroups[names[i]];
                }
                else
                {
                    return null;
                }
            }
            return group.ChildVariables[names[names.Length - 1]];
        }
    }
}
