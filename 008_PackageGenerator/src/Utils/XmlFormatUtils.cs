using System.IO;
using System.Text;
using System.Xml;

namespace PackageGenerator.Utils
{
    /// <summary>
    /// Formats generated XML.
    /// </summary>
    public static class XmlFormatUtils
    {
        /// <summary>
        /// Returns the XML indented, one element a line, with any declaration kept as UTF-8.
        /// </summary>
        public static string FormatXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    doc.Save(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
