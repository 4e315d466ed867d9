/*
 * Compares a project's version with the client version and runs the upgrade step on a project
 * folder.
 */
using LantaDex.HMI.WebDesigner.ProjectUpgrade;

namespace LantaDex.HMI.WebDesigner
{
    public class WebHMIUpgradeHelper
    {
        public static readonly string CurrentWebHmiVersion = "0001"; 

        /// <summary>
        /// 当前客户端版本是否，及是否需要更新项目版本
        /// </summary>
        public static int CheckHmiVersion(string proVersion)
        {
            // The ordinal comparison is positive when the project is older, for example "0001"
            // against "0000", zero when the versions match and negative when the project is newer.
            var res = string.CompareOrdinal(CurrentWebHmiVersion, proVersion);
            return res;
        }

        public static bool UpdateProject(string projectPath, string projectVersion)
        {
            // A missing or empty version is treated as the oldest one, "0000".
            if (string.IsNullOrEmpty(projectVersion))
            {
                projectVersion = "0000";
            }
            // Only the VerSln_0001 step is run, and the method returns true whenever the step does
            // not throw.
            new UpgradeActuator(projectVersion, projectPath).Do(new VerSln_0001());
            return true;
        }
    }

    class UpgradeActuator
    {
        public UpgradeActuator(string projectVersion, string projectPath)
        {
            ProjectVersion = projectVersion;
            ProjectPath = projectPath;
        }

        string ProjectVersion
        {
            get;
            set;
        }

        string ProjectPath
        {
            get;
            set;
        }
        /// <summary>
        /// The step runs only if it accepts the current version. Its result becomes the new
        /// version, and returning this lets further steps be chained in order.
        /// </summary>
        public UpgradeActuator Do(VerSln_0000 vs)
        {
            if (vs.CanUpdate(ProjectVersion))
            {
                vs.ProjectPath = ProjectPath;
                ProjectVersion = vs.DoUpdate();
            }
            return this;
        }
    }
}
