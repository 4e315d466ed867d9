using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace LantaDex.ReportComponent.Linq
{
    /// <summary>
    /// Lists made from the untyped collections of XML nodes and of the designer's elements.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The nodes of the list, in order.
        /// </summary>
        public static List<XmlNode> ToList(this XmlNodeList nodes)
        {
            return nodes.Cast<XmlNode>().ToList();
        }

        /// <summary>
        /// The items of the collection that are of type T, in order.
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable source)
        {
            return source.OfType<T>().ToList();
        }
    }
}
