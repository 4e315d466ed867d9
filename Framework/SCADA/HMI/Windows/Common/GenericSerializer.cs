using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SCADA.HMI.Windows.Common
{
    /// <summary>
    /// Writes a serializable object to a file and reads it back (the export files of windows and
    /// panels).
    /// </summary>
    public static class GenericSerializer
    {
        /// <summary>
        /// Writes the object to the file (replacing it).
        /// </summary>
        public static void SaveAs<T>(T obj, string path)
        {
            using (var stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, obj);
            }
        }

        /// <summary>
        /// Reads the object of the file.
        /// </summary>
        public static T Open<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
