/*
 * Exports one window of the current project as XML text. The path is resolved against the project
 * directory, and WindowsInOut.WindowsExport is given a one-entry map from the window's name to
 * that path. The first WindowDataObject it returns is then serialized with XmlSerializer. A
 * missing file, or an export that is null, empty or starts with null, gives an empty string.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SCADA.HMI.Windows.HMIWindows;
using DIAView.Common.Project;
using LantaDex.HMI.WindowTemplate;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.RTDB.Framework;

namespace DVStudio.ViewModel.WindowTemplate
{
    internal class WindowExporter : IWindowExporter
    {
        public string Export(HMIWindow window, string winPath)
        {
            winPath = Path.Combine(ProjectManager.CreateInstance().CurrentProject.GetProjectDirectory(), winPath);
            if (!File.Exists(winPath))
            {
                return string.Empty;
            }
            var winObjs = WindowsInOut.WindowsExport(new Dictionary<string, string>()
            {
                {window.Name ,winPath}
            }, null, null);
            if (winObjs == null || winObjs.Count == 0 || winObjs[0] == null)
            {
                return string.Empty;
            }

            var winObj = winObjs[0];
            return SerializeToString(winObj);
        }

        private string SerializeToString(WindowDataObject winObj)
        {
            // The serializer is built for winObj's runtime type. The seek is required because
            // Serialize leaves the stream positioned at its end, where ReadToEnd would return an
            // empty string.
            var ser = new XmlSerializer(winObj.GetType());
            using (var stream = new MemoryStream())
            {
                //serialize the object in memory
                ser.Serialize(stream, winObj);

                //reset the position
                stream.Seek(0, SeekOrigin.Begin);

                //load the stream to streamReader
                using (var reader = new StreamReader(stream))
                {
                    //read the object as a string
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
