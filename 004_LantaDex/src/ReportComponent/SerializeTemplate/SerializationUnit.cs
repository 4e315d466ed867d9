using System;
using System.IO;
using System.Xml.Serialization;
using DIAView.Common.Log;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent.SerializeTemplate
{
    /// <summary>
    /// Reads and writes the template files as XML.
    /// </summary>
    public static class SerializationUnit
    {
        /// <summary>
        /// Writes obj to path as XML, replacing the file.
        /// </summary>
        public static void Serializer(string path, object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, obj);
            }
        }

        /// <summary>
        /// Reads an object of the given type from path; null when the file is missing or holds
        /// something else.
        /// </summary>
        public static object Deserialize(string path, Type type)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Cannot read " + path + " as " + type.Name + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The grid model saved as text inside an old template.
        /// </summary>
        public static GridModel DeserializeFromStringModel(string text)
        {
            return GridModel.FromXml(text);
        }
    }
}
