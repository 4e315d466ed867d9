using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace LantaDex.IOC.BB.Helper
{
    /// <summary>
    /// Copies an object graph by writing it out and reading it back.
    /// </summary>
    public static class DeepCopy
    {
        /// <summary>
        /// Copy through JSON: public properties and fields are copied.
        /// </summary>
        public static T DeepCopyByJson<T>(T obj)
        {
            if (obj == null)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
        }

        /// <summary>
        /// Copy through XmlSerializer: what the XML form keeps is copied.
        /// </summary>
        public static T DeepCopyByXml<T>(T obj)
        {
            if (obj == null)
            {
                return default(T);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
