using System;
using System.Linq;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// What an applet knows of its project.
    /// </summary>
    public class ProjectContext
    {
        public ProjectContext(Project project)
        {
            Project = project;
        }

        /// <summary>
        /// The project.
        /// </summary>
        public Project Project { get; }

        /// <summary>
        /// The objects the project's scripts can use.
        /// </summary>
        public DIAView.Common.Script.UserProgramInterface ProgramInterface
        {
            get { return Project.ProgramInterface; }
        }

        /// <summary>
        /// The project's applet of that name; null when it has none.
        /// </summary>
        public ServerApplet GetServerApplet(string name)
        {
            ServerApplet applet;
            return Project.ServerApplets.TryGetValue(name, out applet) ? applet : null;
        }

        /// <summary>
        /// The project's first applet of that type; null when it has none.
        /// </summary>
        public ServerApplet GetServerApplet(Type type)
        {
            return Project.ServerApplets.Values.FirstOrDefault(type.IsInstanceOfType);
        }
    }
}
