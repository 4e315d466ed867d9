using System;
using System.IO;
using DIAView.Common.Log;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// Holds the project open in the designer.
    /// </summary>
    public class ProjectManager
    {
        private static readonly ProjectManager Instance = new ProjectManager();

        private ProjectManager()
        {
        }

        /// <summary>
        /// The one project manager.
        /// </summary>
        public static ProjectManager CreateInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The open project; null when none is open.
        /// </summary>
        public Project CurrentProject { get; private set; }

        /// <summary>
        /// The .project file of the open project (empty when none is open).
        /// </summary>
        public string ProjectPath
        {
            get { return CurrentProject == null ? string.Empty : CurrentProject.ProjectFile; }
        }

        /// <summary>
        /// Opens the project of that file, creating it first when isCreate and it isn't there yet; it becomes the
        /// current project. Null when it can't be read.
        /// </summary>
        public Project LoadProject(string projectFile, bool isCreate)
        {
            try
            {
                CurrentProject = isCreate && !File.Exists(projectFile)
                    ? Project.Create(projectFile, string.Empty, 0)
                    : Project.Load(projectFile);
                return CurrentProject;
            }
            catch (Exception ex)
            {
                Logger.Error("Project can't be opened: " + projectFile + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Closes the open project; unless onlyClose, its file and applets are written first.
        /// </summary>
        public void ExitProject(bool onlyClose)
        {
            if (CurrentProject != null && !onlyClose)
            {
                CurrentProject.Save();
            }
            CurrentProject = null;
        }
    }
}
