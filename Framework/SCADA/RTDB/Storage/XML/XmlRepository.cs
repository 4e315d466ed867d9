using System;
using System.IO;
using System.Xml.Serialization;

namespace SCADA.RTDB.Storage.XML
{
    /// <summary>
    /// An object kept as XML in a file (by default a file of the open project, named by the
    /// object's kind).
    /// </summary>
    public class XmlRepository
    {
        private readonly string _filePath;

        public XmlRepository(string filePath = null)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// The object (set, or read by Load).
        /// </summary>
        public object Model { get; set; }

        private string PathFor(Type type)
        {
            if (_filePath != null)
            {
                return _filePath;
            }
            var project = SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject;
            return project == null ? null : Path.Combine(project.GetProjectDirectory(), "RTDB", type.Name + ".xml");
        }

        /// <summary>
        /// Writes the object to the file.
        /// </summary>
        public void Save()
        {
            string path = Model == null ? null : PathFor(Model.GetType());
            if (path == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                new XmlSerializer(Model.GetType()).Serialize(stream, Model);
            }
        }

        /// <summary>
        /// Reads the object of that type from the file; Model stays null when there is none.
        /// </summary>
        public void Load(Type type)
        {
            string path = PathFor(type);
            Model = null;
            if (path == null || !File.Exists(path))
            {
                return;
            }
            using (var stream = File.OpenRead(path))
            {
                Model = new XmlSerializer(type).Deserialize(stream);
            }
        }
    }
}
