using System.Windows;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.Core;

namespace DVStudio.Utils
{
    /// <summary>
    /// Makes the HMI core ready in the designer's window: the window becomes the application's
    /// main window (the editors and dialogs find it there) and the HMI manager is made.
    /// </summary>
    public class HMIStartUp
    {
        private readonly Window _window;

        public HMIStartUp(Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Starts the HMI core for the window.
        /// </summary>
        public void StartRun()
        {
            if (Application.Current != null && Application.Current.MainWindow == null)
            {
                Application.Current.MainWindow = _window;
            }
            HmiManager.GetInstance();
            CoreLogger.Trace("HMI core started for " + _window.GetType().Name);
        }
    }
}
