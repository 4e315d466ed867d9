using System;
using System.Collections.Generic;
using DIAView.Common.Interface;
using SCADA.RTDB.Framework;

namespace DIAView.Common.Project
{
    /// <summary>
    /// The services the designer registers for the screens (by type), and the roots of the open project's
    /// database by their script names ("Var", "Alarm", "DbAccess", "Project").
    /// </summary>
    public static class ProjectConfigManager
    {
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the service of type T (a later one replaces it).
        /// </summary>
        public static void Register<T>(T instance)
        {
            lock (Instances)
            {
                Instances[typeof(T)] = instance;
            }
        }

        /// <summary>
        /// The service of type T: the one registered, else the open project (for IProject) or its applet of that
        /// type; default when there is none.
        /// </summary>
        public static T GetInstance<T>()
        {
            lock (Instances)
            {
                object instance;
                if (Instances.TryGetValue(typeof(T), out instance))
                {
                    return (T)instance;
                }
            }
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return default(T);
            }
            if (project is T)
            {
                return (T)(object)project;
            }
            var applet = project.ProjectContext.GetServerApplet(typeof(T));
            return applet is T ? (T)(object)applet : default(T);
        }

        /// <summary>
        /// The root of the open project's part of that script name; null when there is none.
        /// </summary>
        public static object GetInstance(string name)
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return null;
            }
            switch (name)
            {
                case "Project":
                    return project;
                case "Var":
                    return (project.ServerApplets["Variable"] as SCADA.RTDB.Model.Variable.VariableApplet)?.RootGroup;
                case "Alarm":
                    return (project.ServerApplets["Alarm"] as SCADA.RTDB.Model.Alarm.AlarmApplet)?.RootGroup;
                case "DbAccess":
                    return (project.ServerApplets["Database"] as SCADA.RTDB.Model.Database.DbApplet)?.RootGroup;
                default:
                    return project.ServerApplets[name];
            }
        }
    }

    /// <summary>
    /// The open project and the designer's services.
    /// </summary>
    public static class ProjectObjectManager
    {
        /// <summary>
        /// The open project; null when none is open.
        /// </summary>
        public static IProject Project
        {
            get { return ProjectManager.CreateInstance().CurrentProject; }
        }

        public static T GetInstance<T>()
        {
            return ProjectConfigManager.GetInstance<T>();
        }

        /// <summary>
        /// The network settings of the project of that file (whether its runtime is a remote
        /// client, and the server's address and port); nulls when the file holds no project.
        /// </summary>
        public static void ReadNetworkAttribute(out bool? isRemoteClient, out string remoteIP, out int? remotePort, string projectPath)
        {
            var setting = System.IO.File.Exists(projectPath) ? ScadaServer.GetProjectSetting(projectPath) : null;
            isRemoteClient = setting == null ? (bool?)null : setting.IsRemoteClient;
            remoteIP = setting == null ? null : setting.RemoteIP;
            remotePort = setting == null ? (int?)null : setting.RemotePort;
        }
    }
}
