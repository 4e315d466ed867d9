// Stand-in for the IO library's design-time manager: the IO library is not in the repository, so
// this only makes sure the open project has its IO part.
using SCADA.RTDB.Framework;

namespace DIAView.IO.FrameUI
{
    /// <summary>
    /// Readies the IO configuration of the project just opened.
    /// </summary>
    public static class DevelopingIOManager
    {
        /// <summary>
        /// Adds the project's IO part ("IO") when it has none.
        /// </summary>
        public static void Init()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project != null && !project.ServerApplets.ContainsKey("IO"))
            {
                project.AddApplet("IO", "", false, false, false);
            }
        }
    }
}
