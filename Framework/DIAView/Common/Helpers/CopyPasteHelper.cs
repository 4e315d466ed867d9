using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Rows copied from a configuration table: their type and each row in XML.
    /// </summary>
    [Serializable]
    public class CopyPasteObject
    {
        /// <summary>
        /// The assembly-qualified name of the rows' type.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// The rows, each serialised with XmlSerializer.
        /// </summary>
        public List<string> Items { get; set; } = new List<string>();
    }

    /// <summary>
    /// Copies configuration rows (view models with a parameterless constructor) through the clipboard, under
    /// the format "CopyPasteObject type name + row type name".
    /// </summary>
    public static class CopyPasteHelper
    {
        /// <summary>
        /// Puts the rows (all of one type) on the clipboard.
        /// </summary>
        public static void Copy(List<object> items)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }
            var type = items[0].GetType();
            var serializer = new XmlSerializer(type);
            var data = new CopyPasteObject { TypeName = type.AssemblyQualifiedName };
            foreach (var item in items.Where(i => i.GetType() == type))
            {
                using (var writer = new StringWriter())
                {
                    serializer.Serialize(writer, item);
                    data.Items.Add(writer.ToString());
                }
            }
            var dataObject = new DataObject();
            dataObject.SetData(typeof(CopyPasteObject).FullName + type.FullName, data);
            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Puts the rows on the clipboard (the caller removes them).
        /// </summary>
        public static void Cut(List<object> items)
        {
            Copy(items);
        }

        /// <summary>
        /// New rows made from the clipboard's copy; empty when it holds none.
        /// </summary>
        public static List<object> Paste()
        {
            var result = new List<object>();
            var dataObject = Clipboard.GetDataObject();
            if (dataObject == null)
            {
                return result;
            }
            var format = dataObject.GetFormats().FirstOrDefault(f => f.StartsWith(typeof(CopyPasteObject).FullName, StringComparison.Ordinal));
            var data = format == null ? null : dataObject.GetData(format) as CopyPasteObject;
            var type = data == null ? null : Type.GetType(data.TypeName);
            if (type == null)
            {
                return result;
            }
            var serializer = new XmlSerializer(type);
            foreach (var xml in data.Items)
            {
                using (var reader = new StringReader(xml))
                {
                    result.Add(serializer.Deserialize(reader));
                }
            }
            return result;
        }
    }
}
