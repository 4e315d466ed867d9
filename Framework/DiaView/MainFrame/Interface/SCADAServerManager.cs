using System.Linq;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Report;

namespace DiaView.MainFrame.Interface
{
    /// <summary>
    /// The designer's view of the open project's server applets.
    /// </summary>
    public class SCADAServerManager
    {
        private static readonly SCADAServerManager Instance = new SCADAServerManager();

        private SCADAServerManager()
        {
        }

        /// <summary>
        /// The one manager.
        /// </summary>
        public static SCADAServerManager GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The open project's report applet; null when no project is open.
        /// </summary>
        public ReportApplet ReportApplet
        {
            get
            {
                var project = ProjectManager.CreateInstance().CurrentProject;
                return project == null ? null : project.ServerApplets.Values.OfType<ReportApplet>().FirstOrDefault();
            }
        }
    }
}
