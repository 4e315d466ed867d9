/*
 * Lazily builds one shared compiler, registers each object and command of the "Project"
 * configuration as a host object, and records their keys. It then turns script text or a single
 * expression into the compiler's Javascript output. Both compile methods call GetCompiler first,
 * so HostObjects is filled before any compile runs. Empty input or any compile error yields an
 * empty string rather than an exception.
 */
using System;
using System.Collections.Generic;
using DiaView.Compiler;
using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    public class CompileHelper
    {
        static Vbs2JsCompiler _compiler;
        static readonly object Singleton_Lock = new object();
        /// <summary>
        /// Keys of the registered host objects; CompilerScript reads these to decide which member
        /// references skip the parent prefix.
        /// </summary>
        static HashSet<string> HostObjects=new HashSet<string>();

        public static Vbs2JsCompiler GetCompiler()
        {
            // The lock makes creation and registration run once, even if several threads make the
            // first call at the same time.
            lock (Singleton_Lock)
            {
                if (_compiler == null)
                {
                    _compiler = new Vbs2JsCompiler();
                    var project = ProjectConfigManager.GetInstance("Project") as IProject;
                    // With no project configured, the compiler is still created and cached without
                    // host objects, so later calls never register them.
                    if (project != null)
                    {
                        foreach (var item in project.Objects)
                        {
                            HostObjects.Add(item.Key);
                            _compiler.RegisterHostObject(item.Key, item.Value);
                        }
                        foreach (var item in project.Commands)
                        {
                            HostObjects.Add(item.Key);
                            _compiler.RegisterHostObject(item.Key, item.Value);
                        }
                    }
                }
            }
            return _compiler;
        }
        public static string CompilerScript(string srp, string parentName = null)
        {
            var cc = GetCompiler();
            if (string.IsNullOrEmpty(srp) || cc == null)
                return "";

            // Host object member checks are off here. Members of registered host objects get no
            // prefix; members of any other object get parentName, which is null when omitted.
            var option = new CompileOption() {
                CheckHostObjectMember = false,
                ObjectMemberOutputPrefix= (node)=> {
                    if (HostObjects.Contains(node.ObjectName.Val)) return null;

                    return parentName;
                }
            };
            cc.Compile(srp, option);
            // One compiler instance serves every call, so HasError and Javascript reflect this
            // latest Compile.
            return cc.HasError ? "" : cc.Javascript;
        }
        public static string CompileExpression(string srp)
        {
            var cc = GetCompiler();
            if (string.IsNullOrEmpty(srp) || cc == null)
                return "";

            // Unlike CompilerScript, expressions check host object members and set no member
            // prefix.
            var option = new CompileOption() { CheckHostObjectMember = true };
            cc.CompileExpression(srp, option);
            return cc.HasError ? "" : cc.Javascript;
        }
    }
}
