using DIAView.Common.Interface;
using DIAView.Common.Project;
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// Registers, for the project just opened, the services the configuration screens reach through
    /// CommonInstance (the IO part's commands).
    /// </summary>
    public static class RegisterCommonInstance
    {
        public static void Register()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            var io = project == null || !project.ServerApplets.ContainsKey("IO") ? null : project.ServerApplets["IO"];
            ProjectConfigManager.Register(io as IIOCommand);
            ProjectConfigManager.Register(io as IIoDevCommand);
        }
    }

    /// <summary>
    /// What happens to the open project, written to the log.
    /// </summary>
    public static class ProjectCall
    {
        /// <summary>
        /// A new project was made.
        /// </summary>
        public static void ProjectCreated()
        {
            DIAView.Common.Log.Logger.Info("Project created: " + ProjectManager.CreateInstance().ProjectPath);
        }

        /// <summary>
        /// The project was upgraded from that version.
        /// </summary>
        public static void ProjectUpgraded(string fromVersion)
        {
            DIAView.Common.Log.Logger.Info("Project upgraded from " + fromVersion + ": " + ProjectManager.CreateInstance().ProjectPath);
        }
    }
}
