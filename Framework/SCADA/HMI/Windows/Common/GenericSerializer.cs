using System.IO;
using System.Xml.Serialization;

namespace SCADA.HMI.Windows.Common
{
    /// <summary>
    /// Writes an object to a file as XmlSerializer gives it and reads it back (the export files of
    /// windows and panels, whose import reads the window name as XML).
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
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
            }
        }

        /// <summary>
        /// Reads the object of the file.
        /// </summary>
        public static T Open<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
