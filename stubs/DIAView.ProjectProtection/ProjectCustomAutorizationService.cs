// Stand-in for DIAView.ProjectProtection's custom project authorization (outside sign-in code):
// it never offers its setting window, so the designer shows no menu entry for it.
using System.Drawing;
using System.Windows;

namespace DIAView.ProjectProtection
{
    /// <summary>
    /// The user authorization of a project, set in a window of its own.
    /// </summary>
    public interface IProjectCustomAuthorization
    {
        /// <summary>
        /// The menu text of the setting.
        /// </summary>
        string UserProjectAuthorizationFunctionName { get; }

        /// <summary>
        /// The menu icon of the setting.
        /// </summary>
        Bitmap UserProjectAuthorizationFunctionIcon { get; }

        /// <summary>
        /// Whether the setting window can be opened.
        /// </summary>
        bool CanOpenUserProjectAuthorizationSettingWindow();

        /// <summary>
        /// Opens the setting window over the owner.
        /// </summary>
        void OpenUserProjectAuthorizationSettingWindow(Window owner);
    }

    /// <summary>
    /// The authorization service: not available here, so it refuses to open.
    /// </summary>
    public class ProjectCustomAutorizationService : IProjectCustomAuthorization
    {
        public string UserProjectAuthorizationFunctionName
        {
            get { return "Project authorization"; }
        }

        public Bitmap UserProjectAuthorizationFunctionIcon
        {
            get { return null; }
        }

        public bool CanOpenUserProjectAuthorizationSettingWindow()
        {
            return false;
        }

        public void OpenUserProjectAuthorizationSettingWindow(Window owner)
        {
        }
    }
}
