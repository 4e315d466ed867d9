using System;
using System.IO;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// The designer's view of the SCADA server: the project it runs (the active project, kept in
    /// ActiveProject.txt beside the program) and the open project.
    /// </summary>
    public class ScadaServer
    {
        private static readonly ScadaServer Instance = new ScadaServer();

        /// <summary>
        /// The folder of the running program.
        /// </summary>
        public static string EntryAssemblyDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        private static string ActiveProjectFile
        {
            get { return Path.Combine(EntryAssemblyDirectory, "ActiveProject.txt"); }
        }

        public static ScadaServer GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The server (the designer has one in its own process whatever the argument).
        /// </summary>
        public static ScadaServer GetInstance(bool isLocal)
        {
            return Instance;
        }

        /// <summary>
        /// The open project.
        /// </summary>
        public Project Project
        {
            get { return ProjectManager.CreateInstance().CurrentProject; }
        }

        /// <summary>
        /// Makes that project the one the server runs.
        /// </summary>
        public static void SetActiveProjectPath(string projectFile, bool isRestart = true)
        {
            File.WriteAllText(ActiveProjectFile, projectFile ?? string.Empty);
        }

        /// <summary>
        /// The project the server runs; empty when none is set.
        /// </summary>
        public static string GetActiveProjectPath()
        {
            return File.Exists(ActiveProjectFile) ? File.ReadAllText(ActiveProjectFile).Trim() : string.Empty;
        }

        /// <summary>
        /// The project the server runs; with checkExists, empty when its file is gone.
        /// </summary>
        public static string GetActiveProjectPath(bool isLocal, bool checkExists)
        {
            string path = GetActiveProjectPath();
            return checkExists && !File.Exists(path) ? string.Empty : path;
        }

        /// <summary>
        /// The settings kept in that project file; null when the file is empty.
        /// </summary>
        public static ProjectSetting GetProjectSetting(string projectFile)
        {
            return Project.ReadProjectSetting(projectFile);
        }

        /// <summary>
        /// The version string kept in that project file (empty when none).
        /// </summary>
        public static string GetProjectVersion(string projectFile)
        {
            var setting = GetProjectSetting(projectFile);
            return setting == null ? string.Empty : setting.Version;
        }

        /// <summary>
        /// Ends the designer's system log (its last line says so).
        /// </summary>
        public static void CloseSystemLog()
        {
            DIAView.Common.Log.Logger.Info("System log closed");
        }

        public static string GetProjectPassword(string projectFile)
        {
            var setting = GetProjectSetting(projectFile);
            return setting == null ? string.Empty : setting.ProjectPassword;
        }
    }
}
