using System;
using System.IO;
using LantaDex.HMI.Designer.Xaml;
using SCADA.HMI.Windows.HMIWindows;

namespace LantaDex.HMI.Designer.View
{
    /// <summary>
    /// The designer of a window (a GraphicPages\*.xaml file of the project).
    /// </summary>
    public class HMIDesignControl : HMIElementDesigner
    {
        /// <summary>
        /// The edited window.
        /// </summary>
        public HMIWindow Window
        {
            get { return ViewModel == null ? null : ViewModel.DesignedPanel as HMIWindow; }
        }

        /// <summary>
        /// Reads the window of a .xaml file; false (with the reason) when it can't be read.
        /// </summary>
        public bool LoadWindow(string projectPath, string filePath, out string message)
        {
            message = string.Empty;
            try
            {
                var window = SaveAsXaml.Load<HMIWindow>(filePath);
                if (window == null)
                {
                    message = filePath + " holds no window.";
                    return false;
                }
                Show(window, projectPath, filePath);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Makes a new, empty window of that name, saved to the file.
        /// </summary>
        public bool CreateWindow(string projectPath, string filePath, string name)
        {
            var window = new HMIWindow { Name = name, NamePath = name, Width = 1024, Height = 768 };
            Show(window, projectPath, filePath);
            return SaveXaml();
        }
    }
}
