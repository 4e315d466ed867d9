using System;
using System.IO;
using Newtonsoft.Json;

namespace SCADA.RTDB.Storage.Json
{
    /// <summary>
    /// An object kept as JSON in a file.
    /// </summary>
    public class JsonRepository
    {
        private readonly string _filePath;

        public JsonRepository(string filePath, object model = null)
        {
            _filePath = filePath;
            Model = model;
        }

        /// <summary>
        /// The object (set, or read by Load).
        /// </summary>
        public object Model { get; private set; }

        /// <summary>
        /// Writes the object to the file.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(Model, Formatting.Indented));
        }

        /// <summary>
        /// Reads the object of that type from the file; Model stays null when the file is missing or unreadable.
        /// </summary>
        public void Load(Type type)
        {
            try
            {
                Model = File.Exists(_filePath) ? JsonConvert.DeserializeObject(File.ReadAllText(_filePath), type) : null;
            }
            catch (JsonException)
            {
                Model = null;
            }
        }
    }
}
