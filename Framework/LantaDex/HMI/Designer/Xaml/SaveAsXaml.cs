using System;
using System.IO;
using System.Text;
using System.Windows.Markup;
using DIAView.Common.Log;
using SCADA.HMI.Windows.HMIWindows;

namespace LantaDex.HMI.Designer.Xaml
{
    /// <summary>
    /// Writes a window or faceplate to its .xaml file.
    /// </summary>
    public static class SaveAsXaml
    {
        /// <summary>
        /// Writes the panel (or any element) as XAML (UTF-8), making the folder when missing; false when it fails.
        /// </summary>
        public static bool Save(string path, LantaDex.HMI.Core.HMI.Core.HMIElement panel)
        {
            if (string.IsNullOrEmpty(path) || panel == null)
            {
                return false;
            }
            try
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllText(path, XamlWriter.Save(panel), Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("SaveAsXaml.Save " + path + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads a panel from a .xaml file written by Save.
        /// </summary>
        public static T Load<T>(string path) where T : HMIPanel
        {
            using (var stream = File.OpenRead(path))
            {
                return XamlReader.Load(stream) as T;
            }
        }
    }
}
